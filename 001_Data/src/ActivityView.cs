/*
 * Activity popup with a tab strip of titles and one content panel per activity. origin_Start
 * creates both caches and then calls displayActivity, which rebuilds the tabs and hands off to
 * oneActivitySelected. That method marks the chosen tab, and onTableChanged hides every cached
 * panel and shows the panel for CurActivityId. getContentCom creates each panel the first time its
 * id is asked for and reuses it afterwards. Global events for rank data, added or changed
 * activities and removed activities trigger a redraw, and showTip sets the red dots from the
 * model's ActivityTipDic.
 */
using UnityEngine;
using System;
using Message;
using System.Collections.Generic;
using Data.Beans;
using Random = UnityEngine.Random;
using UnityEngine.EventSystems;
using Data.Containers;
using UnityEngine.UI;
using Time = UnityEngine.Time;

public class ActivityView : UIView
{
    public Transform ui_ActivityView;
    public Transform ui_ActivityPanel;
    public Transform ui_TitleScrollContent;
    public Button ui_FrameCloseBtn;
    public Text ui_TitleText;
    public Transform ui_TilteCell;
    public Transform ui_ContentPanel;
    public Transform ui_ContentScrollView;
    public Button ui_backButton;

    /// <summary>
    /// Popup helper that runs the close sequence on Back.
    /// </summary>
    PopUpViewComp comp;
    /// <summary>
    /// Title cells keyed by activity t_id, rebuilt on every displayActivity.
    /// </summary>
    Dictionary<int, ActivityTitleCellComp> TitleComDic;
    /// <summary>
    /// Content panels keyed by activity id, created once and then only toggled active or inactive.
    /// </summary>
    Dictionary<int, ComponentEx> ContentComDic;

    /// <summary>
    /// Id of the selected tab. Zero means none, and displayActivity then picks the first bean in
    /// the sorted list.
    /// </summary>
    int CurActivityId;

    public override void OnLoadCompleted()
    {
        base.OnLoadCompleted();

        this.AutoSetGoProperty(this);
        // Registers this view with ActivityCtr so the controller can reach it.
        SingletonEx<ActivityCtr>.Singleton.view = this;
        ui_ActivityView.GetComponent<Canvas>().worldCamera = SingletonEx<CommonCtr>.Singleton.view.ui_Camera_MainUI;
    }

    public override void origin_Start()
    {
        UnityEngine.Debug.LogError("dddd");
        this.RootObject.SetActive(true);

        // Both dictionaries must exist before displayActivity runs, because it clears and fills
        // TitleComDic and selection reads ContentComDic.
        TitleComDic = new Dictionary<int, ActivityTitleCellComp>();
        ContentComDic = new Dictionary<int, ComponentEx>();

        CurActivityId = 0;
        this.displayActivity();
        comp = new PopUpViewComp();
        comp.DoStart(ui_ActivityView.gameObject);

        // Asks the controller for the activity list. The callback only empties DataMgr's activity
        // dictionary.
        SingletonEx<ActivityCtr>.Singleton.reqAcityList(() =>
            {
                SingletonEx<DataMgr>.Singleton.activityDic.Clear();
            });

    }

    public override void AddListener()
    {
        base.AddListener();
        ui_FrameCloseBtn.onClick.AddListener(Back);
        ui_backButton.onClick.AddListener(Back);

        // Each global listener added here is removed again in OnDestroy.
        GlobalED.addListener(EventId.onRankNotice, rankNotice);
        GlobalED.addListener(EventId.onActivityAddOrModify, addOrModifyActivity);
        GlobalED.addListener(EventId.onActivityRemove, removeActivity);
    }

    public override void OnDestroy()
    {
        base.OnDestroy();
        ui_FrameCloseBtn.onClick.RemoveListener(Back);
        ui_backButton.onClick.RemoveListener(Back);

        GlobalED.removeListener(EventId.onRankNotice, rankNotice);
        GlobalED.removeListener(EventId.onActivityAddOrModify, addOrModifyActivity);
        GlobalED.removeListener(EventId.onActivityRemove, removeActivity);
    }

    public void refreshQiandao()
    {
        (getContentCom(5) as SignInComp).displaySignInActivity();
    }

    public void displayActivity()
    {
        for (int i = 0; i < ui_TitleScrollContent.childCount; i++)
        {
            // DestroyImmediate removes the child at once, so childCount shrinks. The i-- keeps the
            // index at 0, and each pass removes the first remaining child. With 3 children, index
            // 0 is destroyed three times and then childCount is 0.
            GameObject.DestroyImmediate(ui_TitleScrollContent.GetChild(i).gameObject);
            i--;
        }
        TitleComDic.Clear();

        List<t_activityBean> list = SingletonEx<ActivityCtr>.Singleton.Model.getAllTitleBeans();

        foreach (t_activityBean node in list)
        {
            // Only the first bean in the sorted list can set the default, and only when no
            // selection survives from before.
            if (this.CurActivityId == 0)
            {
                this.CurActivityId = node.t_id;
            }
            GameObject item = GameObject.Instantiate(ui_TilteCell.gameObject) as GameObject;
            item.SetActive(true);
            // SetParent keeps the world transform, so scale and position are reset to local
            // defaults afterwards.
            item.transform.SetParent(ui_TitleScrollContent.transform);
            item.transform.localScale = Vector3.one;
            item.transform.localPosition = Vector3.zero;

            ActivityTitleCellComp comp = new ActivityTitleCellComp();
            comp.DoStart(item, new object[] { node });

            // t_id values must be distinct, because Dictionary.Add throws on a repeated key.
            TitleComDic.Add(node.t_id, comp);
        }
        // A call with no argument reapplies CurActivityId to the new tabs and content.
        oneActivitySelected();
    }

    void addOrModifyActivity(BaseEvent evt)
    {
        // Keeps CurActivityId, so the same tab stays selected after the rebuild.
        this.displayActivity();
    }

    void removeActivity(BaseEvent evt)
    {
        // The removed activity may be the selected one, so the selection is reset and
        // displayActivity falls back to the first tab.
        this.CurActivityId = 0;
        this.displayActivity();
    }

    void rankNotice(BaseEvent evt = null)
    {
        // Redraws the rank panel if one is selected, then refreshes the red dots.
        displayRankActivity();
        this.showTip();
    }

    void displayRankActivity()
    {
        int id = CurActivityId;
        // WEIWANG1 and WEIWANG2 share a title, but each id gets its own WeiwangComp from
        // getContentCom. Ids other than these and UNIONRANK fall through with nothing drawn.
        if (id == (int)Activity_Id.WEIWANG1 || id == (int)Activity_Id.WEIWANG2)
        {
            this.ui_TitleText.text = BeanFactory.getLanguageContent(19818028);
            WeiwangComp com = getContentCom(id) as WeiwangComp;
            com.displayWeiwangActivity();
            com.gameObject.SetActive(true);
        }
        else if (id == (int)Activity_Id.UNIONRANK)
        {
            this.ui_TitleText.text = BeanFactory.getLanguageContent(19818027);
            UnionRankComp com = getContentCom(id) as UnionRankComp;
            com.displayUnionRankView();
            com.gameObject.SetActive(true);
        }
    }

    public ComponentEx getContentCom(int activityId)
    {
        ComponentEx com = null;
        // A cached panel is returned as is. Otherwise the id picks which window to build, and an
        // id matching no branch returns null with nothing cached.
        if (!ContentComDic.TryGetValue(activityId, out com))
        {
            if (activityId == (int)Activity_Id.WEIWANG1 || activityId == (int)Activity_Id.WEIWANG2)
            {
                GameObject obj = SingletonTemplate<Res>.Singleton.CreateUIWindow("weiwangrankview");
                obj.transform.SetParent(this.ui_ContentScrollView);
                obj.transform.localPosition = Vector3.zero;
                obj.transform.localScale = Vector3.one;

                WeiwangComp temp = new WeiwangComp();
                temp.DoStart(obj);

                ContentComDic.Add(activityId, temp);
                com = temp as ComponentEx;
            }
            else if (activityId == (int)Activity_Id.UNIONRANK)
            {
                GameObject obj = SingletonTemplate<Res>.Singleton.CreateUIWindow("unionrankview");
                obj.transform.SetParent(this.ui_ContentScrollView);
                obj.transform.localPosition = Vector3.zero;
                obj.transform.localScale = Vector3.one;

                UnionRankComp temp = new UnionRankComp();
                temp.DoStart(obj);

                ContentComDic.Add(activityId, temp);
                com = temp as ComponentEx;
            }
            else if (activityId == (int)Activity_Id.UNIONSIEGE)
            {
                GameObject obj = SingletonTemplate<Res>.Singleton.CreateUIWindow("unionsiegeview");
                obj.transform.SetParent(this.ui_ContentScrollView);
                obj.transform.localPosition = Vector3.zero;
                obj.transform.localScale = Vector3.one;

                UnionSiegeComp temp = new UnionSiegeComp();
                temp.DoStart(obj);

                ContentComDic.Add(activityId, temp);
                com = temp as ComponentEx;
            }
            else if (activityId == (int)Activity_Id.QIANDAO)
            {
                GameObject obj = SingletonTemplate<Res>.Singleton.CreateUIWindow("signinview");
                obj.transform.SetParent(this.ui_ContentScrollView);
                obj.transform.localPosition = Vector3.zero;
                obj.transform.localScale = Vector3.one;

                SignInComp temp = new SignInComp();
                temp.DoStart(obj);

                ContentComDic.Add(activityId, temp);
                com = temp as ComponentEx;
            }
            else if (activityId == (int)Activity_Id.CDK)
            {
                GameObject obj = SingletonTemplate<Res>.Singleton.CreateUIWindow("cdkview");
                obj.transform.SetParent(this.ui_ContentScrollView);
                obj.transform.localPosition = Vector3.zero;
                obj.transform.localScale = Vector3.one;

                CDKComp temp = new CDKComp();
                temp.DoStart(obj);

                ContentComDic.Add(activityId, temp);
                com = temp as ComponentEx;
            }
            else if (activityId >= (int)Activity_Id.MONTH && activityId <= (int)Activity_Id.CUMULATIVE)
            {
                GameObject obj = SingletonTemplate<Res>.Singleton.CreateUIWindow("ChargeView");
                obj.transform.SetParent(this.ui_ContentScrollView);
                obj.transform.localPosition = Vector3.zero;
                obj.transform.localScale = Vector3.one;

                ReChargeActivityComp temp = new ReChargeActivityComp();
                temp.DoStart(obj, new object[] { });

                ContentComDic.Add(activityId, temp);
                com = temp as ComponentEx;
            }
        }

        return com;
    }

    public override void Back()
    {
        base.Back();
        // The popup component runs its close step, and popUpViewClose then pops this view from
        // UIMgr.
        comp.onCloseCurScene(popUpViewClose);
    }

    public void popUpViewClose()
    {
        SingletonTemplate<UIMgr>.Singleton.PopView<ActivityView>();
    }

    public void oneActivitySelected(int selectId = 0)
    {
        // A non-zero id equal to the current one returns at once, so clicking the active tab does
        // nothing. For example, with CurActivityId 7, a call with 7 returns and a call with 9
        // switches to 9. A zero argument always passes and reapplies the current selection.
        if (selectId != 0 && CurActivityId == selectId) { return; }
        if (selectId != 0) { CurActivityId = selectId; }

        foreach (var node in TitleComDic)
        {
            // Each title cell gets the current id and decides for itself whether it is selected.
            node.Value.setSelect(CurActivityId);
        }
        onTableChanged(this.CurActivityId);
        this.showTip();
    }

    public void onTableChanged(int curId)
    {
        // Every cached panel is hidden first, so only the panel for curId is visible afterwards.
        foreach (var node in ContentComDic)
        {
            node.Value.gameObject.SetActive(false);
        }

        this.ui_TitleText.text = BeanFactory.getActivityBean(curId).title;

        if (curId == (int)Activity_Id.WEIWANG2 || curId == (int)Activity_Id.WEIWANG1)
        {
            // Rank data comes from the DataMgr activity stored under a fixed key. If it has
            // entries, it is drawn at once. Otherwise only a rank request is sent here, and
            // displayRankActivity runs later from rankNotice when onRankNotice fires.
            Activity act = SingletonEx<DataMgr>.Singleton.activityDic[1];
            if (act.rankInfo.Count > 0)
            {
                this.displayRankActivity();
            }
            else
            {
                SingletonEx<ReqCtr>.Singleton.reqRank();
            }
        }
        else if (curId == (int)Activity_Id.UNIONRANK)
        {
            Activity act = SingletonEx<DataMgr>.Singleton.activityDic[3];
            if (act.rankInfo.Count > 0)
            {
                this.displayRankActivity();
            }
            else
            {
                SingletonEx<ReqCtr>.Singleton.reqRank();
            }
        }
        else if (curId == (int)Activity_Id.UNIONSIEGE)
        {
            // This panel needs no refresh call, so it is only created or fetched and then shown.
            ComponentEx com = this.getContentCom(curId);
            (com as UnionSiegeComp).gameObject.SetActive(true);
        }
        else if (curId == (int)Activity_Id.QIANDAO)
        {
            SignInComp com = getContentCom(curId) as SignInComp;
            com.displaySignInActivity();
            com.gameObject.SetActive(true);
        }
        else if (curId == (int)Activity_Id.CDK)
        {
            ComponentEx com = getContentCom(curId) as CDKComp;
            com.gameObject.SetActive(true);
        }
        else if (curId >= (int)Activity_Id.MONTH && curId <= (int)Activity_Id.CUMULATIVE)
        {
            // One shared component type serves every recharge id, so the id is passed to display
            // to pick the content.
            ReChargeActivityComp com = getContentCom(curId) as ReChargeActivityComp;
            com.display(curId);
            com.gameObject.SetActive(true);
        }
    }

    //重新显示红点
    public void showTip()
    {
        // A tip value above -1 turns a tab's red dot on, so 0 shows it and -1 hides it. Entries
        // with no matching tab are skipped.
        foreach (KeyValuePair<int, int> node in SingletonEx<ActivityCtr>.Singleton.Model.ActivityTipDic)
        {
            ActivityTitleCellComp com = null;
            TitleComDic.TryGetValue(node.Key, out com);
            if (com != null)
            {
                com.setTip(node.Value > -1);
            }

            // Only the selected activity's panel scrolls, and only if the tip dictionary has an
            // entry for that id.
            if (this.CurActivityId == node.Key)
            {
                if (CurActivityId == (int)Activity_Id.WEIWANG1 || CurActivityId == (int)Activity_Id.WEIWANG2)
                {
                    (getContentCom(CurActivityId) as WeiwangComp).scrollToCurIndx();
                }
                else if (CurActivityId == (int)Activity_Id.QIANDAO)
                {
                    (getContentCom(CurActivityId) as SignInComp).scrollToCurIndx();
                }
                else if (CurActivityId >= (int)Activity_Id.MONTH && CurActivityId <= (int)Activity_Id.CUMULATIVE)
                {
                    (getContentCom(CurActivityId) as ReChargeActivityComp).scrollToCurIndx();
                }
            }
        }
    }
}
