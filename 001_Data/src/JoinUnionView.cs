/*
 * Builds the three-tab join-union screen: create, join from a list, and personal invites, plus an
 * optional tip panel. OnLoadCompleted registers the view with the controller, fills every text
 * from the language table, wires the buttons and draws each tab once. The create tab compares the
 * user's command limit, coins and headquarters level with configured thresholds, and onCreatClick
 * checks them again before sending. The join list is drawn when the controller's list reply
 * arrives after tab 1 is selected, and the invite list is rebuilt on each onUnionInviteMeNotice
 * event. A timer counts down the creation cooldown. Closing resets the controller's model.
 */
using Data;
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Events;
using DG.Tweening;
using Message;

//加入联盟View
public class JoinUnionView : UIView
{
    //主视图界面
    public Transform ui_JoinUnionMainView;
    //组背景图
    public Transform ui_ImageBg;
    //组标题
    public Text ui_TitleText;
    //创建联盟tog文本
    public Text ui_CreatUnionTogTxt;
    //加入联盟tog文本
    public Text ui_JoinUnionTogTxt;
    //个人邀请联盟tog文本
    public Text ui_InviteUnionTogTxt;
    //邀请联盟tog小红点
    public Image ui_InviteUnionTogTip;
    //返回按钮
    public Button ui_BackButton;
    //toggle组
    public ZUITable ui_TopTogPanel; 

    //提示面板
    public Transform ui_TipPanel;
    //关闭按钮
    public Button ui_thirdPopView;
    //标题文字
    public Text ui_TiptitleText;
    //口号文本
    public Text ui_KouhaoTxt;
    //加入联盟提示
    public Text ui_JionTip;
    //tip条目
    public Transform ui_TipCell;
    //tipScrollRect
    public Transform ui_TipListView;
    //tipContentTrans
    public Transform ui_TipListContent;

    //创建联盟组背景图
    public Transform ui_bgImage;
    //创建按钮
    public Button ui_CreattBtn;
    //创建按钮文本
    public Text ui_CreattBtnTxt;
    //倒计时文本
    public Text ui_timerTip;
    //剩余时间
    public Text ui_remainTimeTxt;
    //联盟名提示文本
    public Text ui_headTxt1;
    //联盟名文本
    public Text ui_unionNameTxt;
    //联盟名称限制提示文本
    public Text ui_NameTipTxt;
    //联盟名字输入框
    public InputField ui_InputFieldUnionName;
    //创建联盟所需提示头
    public Text ui_headTxt2;
    //创建联盟所需条件1文本
    public Text ui_requireTxt1;
    //创建联盟所需条件2文本
    public Text ui_requireTxt2;
    //创建联盟所需条件3文本
    public Text ui_requireTxt3;
    //创建联盟所需条件1标题文本
    public Text ui_requireTitle1;
    //创建联盟所需条件2标题文本
    public Text ui_requireTitle2;
    //创建联盟所需条件3标题文本
    public Text ui_requireTitle3;
    //所属星球提示文本
    public Text ui_headTxt3;
    //星球名文本
    public Text ui_StarNameTxt;
    //创建联盟提示文本
    public Text ui_StarTipTxt;

    //尚未有联盟提示文本
    public Text ui_NOUniontTipText;
    //查询搜索输入框
    public InputField ui_InputFieldSearch;
    //搜索输入框占位文本
    public Text ui_PlaceholderEx;
    //搜索按钮
    public Button ui_SearchBtn;
    //搜索按钮文本
    public Text ui_SearchBtnTxt;
    //加入联盟列表组
    public Transform ui_ListPanel;
    //联盟指挥官标题文本
    public Text ui_titleTxt1;
    //联盟等级标题文本
    public Text ui_titleTxt2;
    //成员数标题文本
    public Text ui_titleTxt3;
    //科学家标题文本
    public Text ui_titleTxt4;
    //申请标题文本
    public Text ui_titleTxt5;
    //联盟条目
    public Transform ui_UnionCell;
    //联盟列表Content
    public Transform ui_UnionListContent;
    //联盟viewPort
    public Transform ui_UnionViewPort;
    //联盟列表视图
    public SampleVerticalContainer ui_UnionListView;

    //没有个人邀请提示文本
    public Text ui_NOInviteText;
    //个人邀请联盟列表组
    public Transform ui_InviteListPanel;
    //联盟指挥官标题文本
    public Text ui_titleTxt31;
    //联盟ID标题文本
    public Text ui_titleTxt32;
    //成员数标题文本
    public Text ui_titleTxt33;
    //科学家标题文本
    public Text ui_titleTxt34;
    //联盟标题文本
    public Text ui_titleTxt35;
    //邀请联盟条目
    public Transform ui_InviteCell;
    //邀请联盟Content
    public Transform ui_InviteListContent;
    //同意按钮文本
    public Text ui_AgreeBtnTxt;
    //拒绝按钮文本
    public Text ui_RejectBtnTxt;
    //popUp弹窗视图
    PopUpViewComp comp;

    //限制创建联盟时间
    int remainTime;
    /// <summary>
    /// Handle of the cooldown timer. It is stopped when the countdown reaches zero and again in
    /// OnDestroy.
    /// </summary>
    long timerId;
    public override void OnLoadCompleted()
    {
        base.OnLoadCompleted();
        AutoSetGoProperty(this);
        // The controller keeps this reference so resUnionList and closeViewAndOpenMian can reach
        // the open view.
        SingletonEx<JoinUnionCtr>.Singleton.view = this;
        RootObject.SetActive(true);

        // The main panel's Canvas renders through the shared main UI camera held by CommonCtr.
        ui_JoinUnionMainView.gameObject.getComponent<Canvas>().worldCamera = SingletonEx<CommonCtr>.Singleton.view.ui_Camera_MainUI;
        ZUIFixScreen.init(ui_ImageBg);
        // Whether the tip panel starts visible comes from isShowTip, set by openJoinUnionView.
        ui_TipPanel.gameObject.SetActive(SingletonEx<JoinUnionCtr>.Singleton.Model.isShowTip);
        //帮会title
        ui_TitleText.text = BeanFactory.getLanguageContent(10088);
        //创建联盟
        ui_CreatUnionTogTxt.text = BeanFactory.getLanguageContent(20026);
        //加入联盟 
        ui_JoinUnionTogTxt.text = BeanFactory.getLanguageContent(20027);
        //邀请联盟 
        ui_InviteUnionTogTxt.text = BeanFactory.getLanguageContent(20028);

        // The viewport takes the scroll view's current size with a top-center pivot, so union rows
        // lay out from the top edge.
        Vector2 scrollSize = ui_UnionListView.rectTransform().rect.size;
        ui_UnionViewPort.rectTransform().setPivot(new Vector2(0.5f, 1f));
        ui_UnionViewPort.rectTransform().sizeDelta = scrollSize;

        //返回按钮
        ui_BackButton.onClick.AddListener(Back);
        // The change callback is attached before the opening index is set, so setting the index
        // can reach onTogIndexChangeCB.
        ui_TopTogPanel.AddChangeIndexCallback(onTogIndexChangeCB);
        ui_TopTogPanel.CurrentIndex = SingletonEx<JoinUnionCtr>.Singleton.Model.curToIdx;

        //弹窗关闭按钮
        ui_thirdPopView.onClick.AddListener(Back);
        //tip标题
        ui_TiptitleText.text = BeanFactory.getLanguageContent(20029);
        //口号
        ui_KouhaoTxt.text = BeanFactory.getLanguageContent(20030);
        //tip提示
        ui_JionTip.text = BeanFactory.getLanguageContent(20031);
        // Builds the tip rows now, so the panel is filled whenever isShowTip opened it.
        displayTipPanel();
        //联盟名字提示
        ui_headTxt1.text = BeanFactory.getLanguageContent(20032);
        //联盟名称
        ui_unionNameTxt.text = BeanFactory.getLanguageContent(20033);
        //联盟名称限制提示
        ui_NameTipTxt.text = BeanFactory.getLanguageContent(20034);
        //创建联盟所需提示"创建联盟所需条件"
        ui_headTxt2.text = BeanFactory.getLanguageContent(20035);
        //要求1
        ui_requireTitle1.text = BeanFactory.getLanguageContent(20036);
        //要求2
        ui_requireTitle2.text = BeanFactory.getLanguageContent(20037);
        //要求3
        ui_requireTitle3.text = BeanFactory.getLanguageContent(20038);

        //需求1:主堡等级需求
        ui_requireTxt1.text = string.Format(BeanFactory.getLanguageContent(20039), BeanFactory.getAnythingBean((int)AnyThingKey.Union_CREATE_LV).value); //"[值]级及以上"

        //需求2:指挥权需求
        ui_requireTxt2.text = BeanFactory.getAnythingBean((int)AnyThingKey.Union_CREATE_COMMAND).value + "";
        //需求3:星币需求
        ui_requireTxt3.text = BeanFactory.getAnythingBean((int)AnyThingKey.Union_CREATE_COIN).value + "";

        //所属星球提示文本
        ui_headTxt3.text = BeanFactory.getLanguageContent(20040);
        // Emptied first. displayData writes the star name only when a star bean exists for the
        // main city.
        ui_StarNameTxt.text = "";
        //创建联盟提示文本
        ui_StarTipTxt.text = BeanFactory.getLanguageContent(20041);
        //倒计时文本
        ui_timerTip.text = BeanFactory.getLanguageContent(20042);
        //创建联盟文本
        ui_CreattBtnTxt.text = BeanFactory.getLanguageContent(20026);

        //限制联盟名输入框字符长度
        InputfieldComp inputComp1 = new InputfieldComp();
        // The name field's length limit is the configured maximum union name length.
        inputComp1.DoStart(ui_InputFieldUnionName.gameObject);
        inputComp1.limitLength = BeanFactory.getAnythingBean((int)AnyThingKey.Union_NAME_MAX_LEN).value;//限制输入长度是ANYTHING的长度
        ui_InputFieldUnionName.placeholder.GetComponent<Text>().text = BeanFactory.getLanguageContent(20304);//"创建联盟队名称"

        // Marks unmet creation requirements before the create button is wired.
        displayData();
        ui_CreattBtn.onClick.AddListener(onCreatClick);
        // Starts the cooldown countdown if one is still running.
        displayCdTime();


        //尚未有联盟提示文本
        ui_NOUniontTipText.text = BeanFactory.getLanguageContent(20043);
        //搜索按钮文
        ui_SearchBtnTxt.text = BeanFactory.getLanguageContent(20044);

        //限制联盟名输入框字符长度
        InputfieldComp inputComp2 = new InputfieldComp();
        // The search field also receives ui_PlaceholderEx, which the next lines fill with its
        // text.
        inputComp2.DoStart(ui_InputFieldSearch.gameObject, ui_PlaceholderEx);
        inputComp2.limitLength = BeanFactory.getAnythingBean((int)AnyThingKey.Union_NAME_MAX_LEN).value;//限制输入长度是ANYTHING的长度
        ui_PlaceholderEx.text = BeanFactory.getLanguageContent(20304);//"创建联盟队名称"

        // Search applies to join a union by name. It does not filter the list.
        ui_SearchBtn.onClick.AddListener(onApplyUnionWithName);
        //联盟指挥官标题文本
        ui_titleTxt1.text = BeanFactory.getLanguageContent(20045);
        //联盟等级标题文本
        ui_titleTxt2.text = BeanFactory.getLanguageContent(20046);
        //成员数标题文本
        ui_titleTxt3.text = BeanFactory.getLanguageContent(20047);
        //科学家标题文本
        ui_titleTxt4.text = BeanFactory.getLanguageContent(20048);
        // 申请标题文本
        ui_titleTxt5.text = BeanFactory.getLanguageContent(20049);
        // The join list stays hidden behind the no-union text until displayUnionList runs with
        // data.
        ui_ListPanel.gameObject.SetActive(false);
        ui_NOUniontTipText.gameObject.SetActive(true);

        //没有个人邀请提示文本
        ui_NOInviteText.text = BeanFactory.getLanguageContent(20051);
        //联盟指挥官标题文本
        ui_titleTxt31.text = BeanFactory.getLanguageContent(20045);
        //联盟ID标题文本
        ui_titleTxt32.text = BeanFactory.getLanguageContent(20016);
        //成员数标题文本
        ui_titleTxt33.text = BeanFactory.getLanguageContent(20046);
        //科学家标题文本
        ui_titleTxt34.text = BeanFactory.getLanguageContent(10053);
        //联盟标题文本
        ui_titleTxt35.text = BeanFactory.getLanguageContent(20048);
        //同意按钮
        ui_AgreeBtnTxt.text = BeanFactory.getLanguageContent(20027);
        //拒绝按钮
        ui_RejectBtnTxt.text = BeanFactory.getLanguageContent(20052);

        // The invite list starts hidden, then displayInviteUnionList shows it at once if invites
        // exist.
        ui_InviteListPanel.gameObject.SetActive(false);
        ui_NOInviteText.gameObject.SetActive(true);
        displayInviteUnionList();

        // Wraps the tip panel so onHidePanel can close it through this component.
        comp = new PopUpViewComp();
        comp.DoStart(ui_TipPanel.gameObject);
        openWithAni();
    }

    public override void AddListener()
    {
        base.AddListener();
        //邀请联盟变更监听
        GlobalED.addListener(EventId.onUnionInviteMeNotice, displayInviteUnionList);
    }
    public override void OnDestroy()
    {
        base.OnDestroy();
        GlobalED.removeListener(EventId.onUnionInviteMeNotice, displayInviteUnionList);
        // Stops the countdown so CdCountdownCB is no longer called after the view is destroyed.
        SingletonBase<TimeInfoMgr>.Singleton.StopTimer(timerId);
    }

    //显示数据
    public void displayData()
    {
        //等级条件
        if (SingletonEx<DataMgr>.Singleton.user.decree_limit.value < BeanFactory.getAnythingBean((int)AnyThingKey.Union_CREATE_COMMAND).value)
        {
            ui_requireTitle2.color = ColorEx.orangeNormal;//"指挥官权威不够"
        }
        //金币条件
        if (SingletonEx<DataMgr>.Singleton.user.Coin < BeanFactory.getAnythingBean((int)AnyThingKey.Union_CREATE_COIN).value)
        {
            ui_requireTxt3.color = ColorEx.orangeNormal;//"星币不足"
        }
        //山洞等级
        City cityInfo = SingletonEx<DataMgr>.Singleton.getMainCity();
        // Uses the headquarters level of the main city. The same city's starId is used below for
        // the star name.
        if (SingletonEx<DataMgr>.Singleton.getBuildLev(cityInfo.uId, (int)CityType.HEADQUARTERS) < BeanFactory.getAnythingBean((int)AnyThingKey.Union_CREATE_LV).value)
        {
            ui_requireTxt1.color = ColorEx.orangeNormal;
        }
        //星球名字
        Data.Beans.t_starDesBean starDesBean = BeanFactory.getStarDesBean(cityInfo.starId);
        if (starDesBean != null)
        {
            ui_StarNameTxt.text = starDesBean.name;
        }
    }

    //显示提示面板 <para> null </para>
    public void displayTipPanel()
    {
        // DestroyImmediate removes the child at once, so childCount drops. The i-- keeps i at 0
        // until every child is gone.
        for (int i = 0; i < ui_TipListContent.childCount; i++)
        {
            UnityEngine.Object.DestroyImmediate(ui_TipListContent.GetChild(i).gameObject);
            i--;
        }

        // Starts empty, so missing tip text produces no rows.
        string[] splitStr = new string[] { };
        string desContent = BeanFactory.getLanguageContent(19801001);
        if (!string.IsNullOrEmpty(desContent))
        {
            // Each '+'-separated piece becomes one row. For example "A+B+C" gives three rows.
            splitStr = desContent.split('+');
        }
        foreach (string item in splitStr)
        {
            GameObject go = GameObject.Instantiate(ui_TipCell.gameObject);
            go.SetActive(true);
            go.transform.SetParent(ui_TipListContent);
            go.transform.localScale = Vector3.one;
            go.transform.localPosition = Vector3.zero;

            TipCellComponet component = new TipCellComponet();
            component.DoStart(go, item);
        }
        // Clones were activated one by one above, so only the template itself is hidden.
        ui_TipCell.gameObject.SetActive(false);
    }
    //显示CD时间
    public void displayCdTime()
    {
        long time = ToolsEx.getRemainTime(SingletonEx<DataMgr>.Singleton.user.myUnion.cdRemainTime);
        // The remaining cooldown is cast to int. It sets the starting value that CdCountdownCB
        // decrements.
        remainTime = (int)time;
        if (remainTime > 0)//本地存着关闭倒计时，不需要服务器返回
        {
            ui_timerTip.gameObject.SetActive(true);
            ui_remainTimeTxt.text = ToolsEx.CoverttoCountdown(remainTime);
            // The returned id is kept so the timer can be stopped at zero or on destroy.
            timerId = SingletonBase<TimeInfoMgr>.Singleton.AddTimer(1, CdCountdownCB, remainTime);
        }
        else
        {
            ui_timerTip.gameObject.SetActive(false);
        }
    }
    //判断当前是否在CD时间内 <para> bool-- true 在 false --不在</para>
    public bool isNowInCDTime()
    {
        long time = ToolsEx.getRemainTime(SingletonEx<DataMgr>.Singleton.user.myUnion.cdRemainTime);
        // Uses the same cooldown value as displayCdTime. It ignores the local remainTime, so the
        // check holds even if the countdown display stopped.
        return time > 0 ? true : false;
    }

    //倒计时回调
    public void CdCountdownCB()
    {
        // One step per call. For example, starting at 3 the calls show 2 and then 1, and the third
        // call reaches 0, stops the timer and hides the tip.
        --remainTime;
        // The null check on the text stops updates once the UI object has been destroyed.
        if (remainTime > 0 && ui_remainTimeTxt != null)
        {
            ui_remainTimeTxt.text = ToolsEx.CoverttoCountdown(remainTime);
        }
        else
        {
            SingletonBase<TimeInfoMgr>.Singleton.StopTimer(timerId);
            if (ui_timerTip != null)
            {
                ui_timerTip.gameObject.SetActive(false);
            }
        }
    }
    //联盟列表 <para></para>
    public void displayUnionList()
    {
        // The template row is hidden whether or not data exists.
        ui_UnionCell.gameObject.SetActive(false);
        // With no cached list, the panel is hidden, the no-union text is shown and an error is
        // logged.
        if (SingletonEx<JoinUnionCtr>.Singleton.Model.unionList == null || SingletonEx<JoinUnionCtr>.Singleton.Model.unionList.Count == 0)
        {
            ui_ListPanel.gameObject.SetActive(false);
            ui_NOUniontTipText.gameObject.SetActive(true);
            Debug.LogError("没有联盟列表数据");
            return;
        }

        ui_ListPanel.gameObject.SetActive(true);
        ui_NOUniontTipText.gameObject.SetActive(false);

        // One SampleCell per union, each built from the template with UnionCellComponet. The
        // vertical container lays them out and displays them.
        List<SampleCell> listData = new List<SampleCell>();
        var enter = SingletonEx<JoinUnionCtr>.Singleton.Model.unionList.GetEnumerator();
        while (enter.MoveNext())
        {
            var info = enter.Current;
            SampleCell data = new SampleCell();
            data.init(ui_UnionCell.gameObject, info, typeof(UnionCellComponet));
            listData.Add(data);
        }

        ui_UnionListView.setDatas(listData);
        ui_UnionListView.display();
    }
    //个人邀请联盟列表 <para>null</para>
    public void displayInviteUnionList(BaseEvent evt = null)
    {
        // Same deletion pattern as displayTipPanel: i-- holds the index at 0 while children are
        // destroyed.
        for (int i = 0; i < ui_InviteListContent.childCount; i++)
        {
            UnityEngine.Object.DestroyImmediate(ui_InviteListContent.GetChild(i).gameObject);
            i--;
        }

        List<InviteUnionItemInfo> listData = new List<InviteUnionItemInfo>();
        listData = SingletonEx<DataMgr>.Singleton.getUnionInfoInviteMeList();
        // With no invites, the list and the tab's red dot are hidden and the empty text is shown.
        if (listData.Count  == 0)
        {
            Debug.LogError("没有邀请我的联盟列表数据");
            ui_InviteListPanel.gameObject.SetActive(false);
            ui_NOInviteText.gameObject.SetActive(true);
            ui_InviteUnionTogTip.gameObject.SetActive(false);
            return;
        }

        ui_InviteListPanel.gameObject.SetActive(true);
        ui_NOInviteText.gameObject.SetActive(false);
        // The red dot on the invite tab appears only while at least one invite exists.
        ui_InviteUnionTogTip.gameObject.SetActive(true);
        var enter = listData.GetEnumerator();
        while (enter.MoveNext())
        {
            InviteUnionItemInfo item = enter.Current;
            GameObject go = GameObject.Instantiate(ui_InviteCell.gameObject);
            go.SetActive(true);
            go.transform.SetParent(ui_InviteListContent);
            go.transform.localScale = Vector3.one;
            go.transform.localPosition = Vector3.zero;

            // Each invite row gets its own InviteUnionCellComponent bound to the cloned object.
            InviteUnionCellComponent cellComponent = new InviteUnionCellComponent();
            cellComponent.DoStart(go, item);
        }
        ui_InviteCell.gameObject.SetActive(false);
    }

    //带动画出现
    void openWithAni()
    {
        ToolsEx.showViewWithAni(ui_JoinUnionMainView.gameObject);
    }

    #region Click
    //返回按钮回调方法
    public override void Back()
    {
        // The base Back runs first, then onClose either hides the tip panel or pops the view.
        base.Back();
        onClose();
    }
    //关闭界面回调方法 *-*
    public void onClose(UnityEngine.Events.UnityAction onComplete = null)
    {
        // While the tip panel is open, Back only closes that panel and onComplete is not run. A
        // second Back pops the view.
        if (ui_TipPanel.gameObject.activeSelf)
        {
            onHidePanel();
            return;
        }

        // Resetting the model clears the cached union list, so the next reqUnionList asks the
        // server again.
        SingletonEx<JoinUnionCtr>.Singleton.Model = new JoinUnionModel();
        UIMgr.Singleton.PopView(true, () =>
        {
            if (onComplete != null)
                onComplete();
        });
    }
    //隐藏面板 <para>null</para>
    public void onHidePanel()
    {
        // The component closes the panel and then calls popUpViewClose, which deactivates it.
        comp.onCloseCurScene(popUpViewClose);
    }
    private void popUpViewClose()
    {
        ui_TipPanel.gameObject.SetActive(false);
    }
    //选项卡切换时回调
    public void onTogIndexChangeCB(int index)
    {
        // Only the join tab acts: switching to it requests the union list, which is sent only if
        // the cache is empty.
        if (index == 0)//创建联盟
        {

        }
        else if (index == 1)//加入联盟
        {
            SingletonEx<JoinUnionCtr>.Singleton.reqUnionList();
        }
        else if (index == 2)//个人邀请联盟
        {

        }
    }
    //创建联盟按钮回调方法
    public void onCreatClick()
    {
        string uName = ui_InputFieldUnionName.text;
        // A name of only spaces counts as empty.
        if (string.IsNullOrEmpty(uName) || uName.Trim() == string.Empty)
        {
            SingletonEx<CommonCtr>.Singleton.view.AddNotify(BeanFactory.getLanguageContent(20053), 2, true);//联盟名不能为空
            return;
        }
        // Checks run in a fixed order: cooldown, command limit, coins, headquarters level,
        // existing union. The first failure shows its message and stops.
        if (isNowInCDTime())
        {
            SingletonEx<CommonCtr>.Singleton.view.AddNotify(BeanFactory.getLanguageContent(20054), 2, true);//联盟创建CD中，凉快吧
            return;
        }
        if (SingletonEx<DataMgr>.Singleton.user.decree_limit.value < BeanFactory.getAnythingBean((int)AnyThingKey.Union_CREATE_COMMAND).value)
        {
            SingletonEx<CommonCtr>.Singleton.view.AddNotify(BeanFactory.getLanguageContent(20055), 2, true);//指挥官权威不够
            return;
        }
        if (SingletonEx<DataMgr>.Singleton.user.Coin < BeanFactory.getAnythingBean((int)AnyThingKey.Union_CREATE_COIN).value)
        {
            SingletonEx<CommonCtr>.Singleton.view.AddNotify(BeanFactory.getLanguageContent(20056), 2, true);//金币不足
            return;
        }
        City cityInfo = SingletonEx<DataMgr>.Singleton.getMainCity();
        if (SingletonEx<DataMgr>.Singleton.getBuildLev(cityInfo.uId, (int)CityType.HEADQUARTERS) < BeanFactory.getAnythingBean((int)AnyThingKey.Union_CREATE_LV).value)
        {
            SingletonEx<CommonCtr>.Singleton.view.AddNotify(BeanFactory.getLanguageContent(20057), 2, true);//前往主城，[值]级建造解锁
            return;
        }
        if (SingletonEx<DataMgr>.Singleton.user.myUnion.unionId > 0)//已经在联盟中，不能创建联盟
        {
            SingletonEx<CommonCtr>.Singleton.view.AddNotify(BeanFactory.getLanguageContent(20019), 2, true);//已经在联盟中，不能创建联盟
            return;
        }
        // The trimmed name is sent. On a positive unionId reply, the controller closes this view
        // and opens the union main view.
        SingletonEx<JoinUnionCtr>.Singleton.reqCreatUnion(ui_InputFieldUnionName.text.Trim(), SingletonEx<JoinUnionCtr>.Singleton.closeViewAndOpenMian);
    }
    //根据名字加入联盟 <para>null</para>
    public void onApplyUnionWithName()
    {
        if (SingletonEx<DataMgr>.Singleton.user.myUnion.unionId > 0)//已经在联盟中
        {
            SingletonEx<CommonCtr>.Singleton.ShowThirdView<string>(BeanFactory.getLanguageContent(20001), BeanFactory.getLanguageContent(20019), PopupBtnType.SingleBtn);//"已经在联盟中，不能申请加入"
            return;
        }
        // Only an exactly empty string is rejected. Any other text is sent as typed.
        if (ui_InputFieldSearch.text != string.Empty)
        {
            // unionId 0 with a name selects the by-name form of the apply request.
            SingletonEx<JoinUnionCtr>.Singleton.reqApplyIntoUnion(0, ui_InputFieldSearch.text);
        }
        else
        {
            // This notice is passed a number, not a language-table string.
            SingletonEx<CommonCtr>.Singleton.view.AddNotify(1044, 2, true);//联盟名称不能为空，快点填名字
        }
    }
    #endregion Click


}
