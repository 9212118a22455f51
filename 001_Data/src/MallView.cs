/*
 * Store screen with two sections: a paged carousel of gift bags with indicator toggles and a
 * detail panel, and a list of pocket card cells. origin_Start creates the lists and the detail
 * component, hooks ScrollPage page changes to onPageChanged, and calls disPlayContent, which
 * MallCtr also calls when new SDK inventory arrives. disPlayLB rebuilds the cells and toggles from
 * the model and schedules a rebuild for when the earliest gift expires. onPageChanged syncs the
 * toggles and gift name and restarts the auto-advance timer. OnDestroy stops both timers and
 * empties the object pool.
 */
using UnityEngine;
using System.Collections.Generic;
using UnityEngine.UI;

public class MallView : UIView {

    public Transform ui_MallView;
    public Text ui_TitleText;
    public Button ui_BackButton;
    public Transform ui_ImageBg;
    //礼包组
    public Transform ui_LBListPanel;
    public ScrollRect ui_LBListView;
    public Transform ui_LBListContent;
    public Transform ui_LBCell;

    public Transform ui_ImageForFont;

    public Text ui_LBNameTxt;
    public Image ui_LBDefaultImg;


    public Transform ui_LBTogGroup;
    public Transform ui_LBToggle;

    /// <summary>
    /// One toggle per gift, at the same index as its entry in giftDataList.
    /// </summary>
    private List<MallLbTogComponet> TogList;
    //动画间隔计时器
    private long LbTogTimer = 0;

    //礼包相关数据列表
    private List<GiftInfoModel> giftDataList;

    //更新计时器
    private long LbRefeshTimer = 0;

    //详情窗口
    public Button ui_LBDetailPanel;
    /// <summary>
    /// Fills and shows ui_LBDetailPanel when showLBDetail is called.
    /// </summary>
    private LBDetailComponent detailCom;


    //商品随身卡组
    public Transform ui_SPListPanel;
    public Transform ui_SPCell;
    public Transform ui_SPListView;
    public Transform ui_SPListContent;

    #region inherited voids
    public override void OnLoadCompleted()
    {
        base.OnLoadCompleted();
        AutoSetGoProperty(this);
        SingletonEx<MallCtr>.Singleton.view = this;
        this.RootObject.SetActive(true);
        ui_MallView.gameObject.GetComponent<Canvas>().worldCamera
            = SingletonEx<CommonCtr>.Singleton.view.ui_Camera_MainUI;
    }
    public override void Back()
    {
        base.Back();
        // While the detail panel is open, Back only closes the panel; a second Back pops the view.
        if (ui_LBDetailPanel.gameObject.activeSelf)
        {
            hideLBDetail();
            return;
        }
        UIMgr.Singleton.PopView();
    }
    public override void OnDestroy()
    {
        base.OnDestroy();
        detailCom = null;
        // Empties the pool that origin_Start adds ui_ImageForFont to.
        MonoObjectPool.Singleton.removeAll();
        TimeInfoMgr.Singleton.StopTimer(LbTogTimer);
        TimeInfoMgr.Singleton.StopTimer(LbRefeshTimer);
    }
    public override void AddListener()
    {
        base.AddListener();
        ui_BackButton.onClick.AddListener(Back);
        ui_LBDetailPanel.onClick.AddListener(hideLBDetail);
    }
    public override void origin_Start()
    {
        base.origin_Start();
	    ui_TitleText.text = BeanFactory.getLanguageContent(12640007);
        TogList = new List<MallLbTogComponet>();
        giftDataList = new List<GiftInfoModel>();
        detailCom = new LBDetailComponent();
        detailCom.DoStart(ui_LBDetailPanel.gameObject);
        hideLBDetail();
        MonoObjectPool.Singleton.add(ui_ImageForFont.gameObject, 1, true);

        //控制背景图适配找策划要了最小的分辨率
        ZUIFixScreen.init(this.ui_ImageBg);

        //滑动控件初始化
        ScrollPage ctrl = ui_LBListView.gameObject.getOrAddComponent<ScrollPage>();
        // The callback is set before the first display, so the initial page change already updates
        // the toggles and the name.
        ctrl.OnPageChanged = onPageChanged;

        disPlayContent();

    }
    #endregion

    public void disPlayContent()
    {

        disPlayLB();
        disPlaySP();
    }

    #region 礼包显示
    public void disPlayLB()
    {
        ScrollPage ctrl = ui_LBListView.gameObject.getOrAddComponent<ScrollPage>();
        ctrl.reset();
        TogList.Clear();
        this.giftDataList.Clear();
        //移除移除更新计时器
        TimeInfoMgr.Singleton.StopTimer(LbRefeshTimer);

        for (int i = 0; i < ui_LBListContent.childCount; i++)
        {
            // DestroyImmediate removes the child at once, so i-- keeps the index at 0. With three
            // children, child 0 is destroyed three times over until childCount reaches 0.
            GameObject.DestroyImmediate(ui_LBListContent.GetChild(i).gameObject);
            i--;
        }

        for (int i = 0; i < ui_LBTogGroup.childCount; i++)
        {
            GameObject.DestroyImmediate(ui_LBTogGroup.GetChild(i).gameObject);
            i--;
        }


        // Copying the list keeps later changes to the model's list from affecting this list.
        this.giftDataList = new List<GiftInfoModel>(SingletonEx<MallCtr>.Singleton.Model.getShowGifts());

        // With no gifts, the default image and a placeholder name are shown, and no refresh timer
        // is started.
        if (this.giftDataList.Count == 0)
        {
            this.ui_LBDefaultImg.gameObject.SetActive(true);
            this.ui_LBNameTxt.text = BeanFactory.getLanguageContent(12640008);
            return;
        }
        this.ui_LBDefaultImg.gameObject.SetActive(false);
        

        // Takes the minimum remaining time over all gifts; with 120 and 45 seconds, the rebuild is
        // scheduled after 45.
        int remainTime = int.MaxValue;
        for (int i = 0; i < giftDataList.Count; i++)
        {
            var item = giftDataList[i];
            int time = (int)ToolsEx.getRemainTime(item.info.remainTime);
            if (remainTime > time)
            {
                remainTime = time;
            }

            GameObject go = GameObject.Instantiate(this.ui_LBCell.gameObject);
            go.SetActive(true);
            go.transform.SetParent(ui_LBListContent);
            go.transform.localScale = Vector3.one;
            go.transform.localPosition = Vector3.zero;
            MallLbComponet comCtrl = new MallLbComponet();
            comCtrl.DoStart(go, item);
            
            //toggle
            GameObject go3 = GameObject.Instantiate(this.ui_LBToggle.gameObject);
            go3.SetActive(true);
            go3.transform.SetParent(ui_LBTogGroup);
            go3.transform.localScale = Vector3.one;
            go3.transform.localPosition = Vector3.zero;
            MallLbTogComponet comTogCtrl = new MallLbTogComponet();
            comTogCtrl.DoStart(go3, i);

            TogList.Add(comTogCtrl);
        }

        // If the earliest remaining time is zero or negative, no refresh is scheduled.
        if (remainTime > 0)
        {
             LbRefeshTimer = TimeInfoMgr.Singleton.AddTimer(remainTime, LBRefrshTimerCb);
        }
    }
    public void onPageChanged(int allCount, int curIndex)
    {
        Debug.LogError("allCount=" + allCount + "    curIndex=" + curIndex);
        //同步小烟花
        foreach (MallLbTogComponet item in TogList)
        {
            item.setCheckmark(curIndex);
        }

        //计时器处理
        TimeInfoMgr.Singleton.StopTimer(LbTogTimer);
        // The config value is in milliseconds, so 3000 becomes a 3-second delay. Every page
        // change, including a manual swipe, restarts it, and it runs only with more than one page
        // and gift.
        if (allCount > 1 && giftDataList.Count > 1)
        {
            LbTogTimer = TimeInfoMgr.Singleton.AddTimer(BeanFactory.getAnythingBean(252).value * 0.001f, TimerCallback);
        }

        //更新显示的礼包名
        if (this.giftDataList != null &&
            this.giftDataList.Count > curIndex)
        {
            this.ui_LBNameTxt.text = BeanFactory.getLanguageContent(
                this.giftDataList[curIndex].info.giftName);
        }
    }

    public void changePage(int index,bool isSmooting = true)
    {
        var ctrl = ui_LBListView.gameObject.getOrAddComponent<ScrollPage>();
        ctrl.changePage(index, isSmooting);
    }

    public void TimerCallback()
    {
        ScrollPage ctrl = ui_LBListView.gameObject.getOrAddComponent<ScrollPage>();
        int index = ctrl.currentPageIndex;
        int count = TogList.Count;
        int newIndex = index + 1;
        // Wraps to the first page. With 3 pages, page 2 goes to 0 as a jump without smoothing;
        // with 2 pages, going back to 0 stays smooth.
        if (newIndex >= count)
        {
            newIndex = 0;
        }
        bool isSmooting = true;
        if (count > 2 && newIndex == 0)
        {
            isSmooting = false;
        }
        changePage(newIndex, isSmooting);
    }
    
    public void LBRefrshTimerCb()
    {
        // Runs when the earliest gift expires and rebuilds the carousel from the current model,
        // which also schedules the next expiry.
        disPlayLB();
    }


    public void showLBDetail(GiftInfoModel data)
    {
        this.detailCom.Display(data);
        this.ui_LBDetailPanel.gameObject.SetActive(true);
    }
    public void hideLBDetail()
    {
        this.ui_LBDetailPanel.gameObject.SetActive(false);
    }
    #endregion


    public void disPlaySP()
    {
        // Uses the same removal loop as disPlayLB, since DestroyImmediate shrinks childCount at
        // once.
        for (int i = 0; i < ui_SPListContent.childCount; i++)
        {
            GameObject.DestroyImmediate(ui_SPListContent.GetChild(i).gameObject);
            i--;
        }

        // Only products that are also in the SDK inventory get a cell.
        var list = SingletonEx<MallCtr>.Singleton.Model.getShowProducts();

        foreach (var item in list)
        {
            GameObject go = GameObject.Instantiate(this.ui_SPCell.gameObject);
            go.SetActive(true);
            go.transform.SetParent(ui_SPListContent);
            go.transform.localScale = Vector3.one;
            go.transform.localPosition = Vector3.zero;
            MallSPComponet comCtrl = new MallSPComponet();
            comCtrl.DoStart(go, item);
        }
    }

}
