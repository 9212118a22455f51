/*
 * Runs the persistent common UI layer (IsCommon is true): UI cameras, notices, popups, effects and
 * the guide layer. OnLoadCompleted registers with CommonCtr and binds each helper to its child
 * transform. It then hides the popups and overlays and pushes Common_SecondView. Startup runs
 * CheckUpdate, which switches the game to the resource update state, and later EnterLogin, which
 * loads the configuration and opens the login view. Notices share one slot whose timer restarts on
 * each call. Resource gain tips play one at a time from a queue. Effects are kept by name, so each
 * name has at most one instance.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;
using Data.Beans;

/// <summary>
/// 常驻的通用界面: UI 摄像机, 提示, 弹出框, 特效, 新手引导层
/// </summary>
public class CommonView : UIView
{
    public Camera ui_Camera_MainUI;
    public Camera ui_Camera_TipUI;
    public Camera ui_modelCamera;
    public Camera Camera_map;

    public Transform ui_CommonView;
    public Transform ui_Panel;
    public Transform ui_secondPopView;
    public Transform ui_thirdPopView;
    public Transform ui_QuitTipView;
    public Transform ui_GuideView;
    public Transform ui_GuideChildView;
    public Transform ui_EffectPanel;
    public Transform ui_ScreenHit;
    public Transform ui_InputMask;
    public Transform ui_Notify;
    public Text ui_NotifyText;
    public Transform ui_RollAddTip;
    public Text ui_RollAddTipText;

    public Transform ui_GiveUpTileView;
    public Transform ui_CommonInputText;
    public Transform ui_RollNotifier;
    public Transform ui_TextTipView;
    public Transform ui_SkillDetailView;
    public Transform ui_WeakGuideTipView;
    public Transform ui_CreateUnionMark;
    public Transform ui_UnionMarkDetail;
    public Transform ui_AwardTips;
    public Transform ui_ModifyMapMark;

    public GiveUpTileView giveUpTileView;
    public CommonInputTextComp commonInputTextComp;
    public RollNotifierComp rollNoyifierComp;
    public TextTipView TextTipViewComponent;
    public SkillDetailView skillDetailView;
    public WeakGuideTipView weakGuideTipView;
    public CreateUnionMarkComponent createUnionMarkComponent;
    public UnionMarkDetailComponent unionMarkDetailComponent;
    public AwardTipsComp awardTipsComp;
    public ModifyMapMarkComp modifyMapMarkComp;
    public QuitGameTipComp quitGameTipComp;

    private Dictionary<string, GameObject> mEffects = new Dictionary<string, GameObject>();
    private Queue<t_outputBean> mRollAddTips = new Queue<t_outputBean>();
    private bool mRollAddTipShowing;
    private long mNotifyTimer;
    private GameObject mCurWeakGuide;
    private bool mListenLoad = true;

    public override bool IsCommon
    {
        get { return true; }
    }

    public override void OnLoadCompleted()
    {
        base.OnLoadCompleted();
        AutoSetGoProperty(this);
        SingletonEx<CommonCtr>.Singleton.view = this;
        RootObject.SetActive(true);

        // The public helper fields stay null until this runs, so they can't be used before the
        // view has loaded.
        giveUpTileView = new GiveUpTileView();
        giveUpTileView.DoStart(ui_GiveUpTileView.gameObject);
        commonInputTextComp = new CommonInputTextComp();
        commonInputTextComp.DoStart(ui_CommonInputText.gameObject);
        rollNoyifierComp = new RollNotifierComp();
        rollNoyifierComp.DoStart(ui_RollNotifier.gameObject);
        TextTipViewComponent = new TextTipView();
        TextTipViewComponent.DoStart(ui_TextTipView.gameObject);
        skillDetailView = new SkillDetailView();
        skillDetailView.DoStart(ui_SkillDetailView.gameObject);
        weakGuideTipView = new WeakGuideTipView();
        weakGuideTipView.DoStart(ui_WeakGuideTipView.gameObject);
        createUnionMarkComponent = new CreateUnionMarkComponent();
        createUnionMarkComponent.DoStart(ui_CreateUnionMark.gameObject);
        unionMarkDetailComponent = new UnionMarkDetailComponent();
        unionMarkDetailComponent.DoStart(ui_UnionMarkDetail.gameObject);
        awardTipsComp = new AwardTipsComp();
        awardTipsComp.DoStart(ui_AwardTips.gameObject);
        modifyMapMarkComp = new ModifyMapMarkComp();
        modifyMapMarkComp.DoStart(ui_ModifyMapMark.gameObject);
        quitGameTipComp = new QuitGameTipComp();
        quitGameTipComp.DoStart(ui_QuitTipView.gameObject);

        // Popups and overlays start hidden until a later call shows them.
        ui_secondPopView.gameObject.SetActive(false);
        ui_thirdPopView.gameObject.SetActive(false);
        ui_QuitTipView.gameObject.SetActive(false);
        ui_GuideView.gameObject.SetActive(false);
        ui_ScreenHit.gameObject.SetActive(false);
        ui_InputMask.gameObject.SetActive(false);
        ui_Notify.gameObject.SetActive(false);
        ui_RollAddTip.gameObject.SetActive(false);
        ui_CreateUnionMark.gameObject.SetActive(false);

        SingletonTemplate<UIMgr>.Singleton.PushView<Common_SecondView>();
    }

    /// <summary>
    /// 启动检查: 先检查更新(分包, 程序, 资源), 更新完成后进入登录
    /// </summary>
    public void CheckUpdate()
    {
        Main.Singleton.changeState(Main.EnumGameState.UpdateRes);
    }

    /// <summary>
    /// 读入配置表, 然后进入登录界面, 读公告
    /// </summary>
    public void EnterLogin()
    {
        // Order matters: ConfLoader is set up before the tables and sensitive words are loaded and
        // is killed only after them. The table containers read their .bytes streams through
        // ConfLoader.
        SingletonTemplate<ConfLoader>.Singleton.init("123456");
        Data.Containers.GameDataManager.Instance.loadAll();
        ToolsEx.loadSensitive();
        SingletonTemplate<ConfLoader>.Singleton.kill();
        SingletonTemplate<UIMgr>.Singleton.ReplaceView<LoginMainView>();
        SingletonTemplate<NoticeDownLoader>.Singleton.startDownLoad();
    }

    #region 提示
    /// <summary>
    /// Every overload ends in the string-and-colour version, which defaults to white text shown for
    /// 2 seconds.
    /// </summary>
    public void AddNotify(int languageId, float time = 2, bool showBG = true)
    {
        AddNotify(BeanFactory.getLanguageContent(languageId), Color.white, time, showBG);
    }

    public void AddNotify(string content, float time = 2, bool showBG = true)
    {
        AddNotify(content, Color.white, time, showBG);
    }

    public void AddNotify(int languageId, Color color, float time = 2, bool showBG = true)
    {
        AddNotify(BeanFactory.getLanguageContent(languageId), color, time, showBG);
    }

    public void AddNotify(string content, Color color, float time = 2, bool showBG = true)
    {
        ui_NotifyText.text = content;
        ui_NotifyText.color = color;
        ui_Notify.gameObject.SetActive(true);
        // Stopping the previous timer lets a new notice stay for its full time instead of being
        // hidden early by the old timer. Example: a 2 s notice replaced after 1.5 s by another one
        // stays 2 s more.
        SingletonBase<TimeInfoMgr>.Singleton.StopTimer(mNotifyTimer);
        mNotifyTimer = SingletonBase<TimeInfoMgr>.Singleton.AddTimer(time, () =>
        {
            // The notice object may already be destroyed when the timer fires.
            if (ui_Notify != null)
            {
                ui_Notify.gameObject.SetActive(false);
            }
        }, 1);
    }

    /// <summary>
    /// 资源增加的滚动提示, 一条播完再播下一条
    /// </summary>
    public void showRollAddnumTip(t_outputBean bean)
    {
        if (bean == null)
        {
            return;
        }
        // Tips are queued rather than shown at once, so gains that arrive quickly don't overwrite
        // each other.
        mRollAddTips.Enqueue(bean);
        checkRollAddTip();
    }

    public void checkRollAddTip()
    {
        // The showing flag lets only one tip run at a time, and each finished tip calls back here
        // for the next. Example: three tips queued together show one after another, 2 s each,
        // about 6 s in all.
        if (mRollAddTipShowing || mRollAddTips.Count == 0)
        {
            return;
        }
        mRollAddTipShowing = true;
        ui_RollAddTipText.text = mRollAddTips.Dequeue().all;
        ui_RollAddTip.gameObject.SetActive(true);
        SingletonBase<TimeInfoMgr>.Singleton.AddTimer(2f, () =>
        {
            mRollAddTipShowing = false;
            // If the tip object is gone, the flag is cleared but the rest of the queue waits for
            // the next showRollAddnumTip call.
            if (ui_RollAddTip != null)
            {
                ui_RollAddTip.gameObject.SetActive(false);
                checkRollAddTip();
            }
        }, 1);
    }
    #endregion

    #region 特效
    public void addEffect(string name, RawImage rawimage)
    {
        // The effect name is also used as its resource path.
        addEffect(name, rawimage, name);
    }

    public void addEffect(string name, RawImage rawimage, string eftName)
    {
        // Removing first keeps at most one live effect per name, so a repeated call replaces the
        // old instance.
        removeEffect(name);
        GameObject eft = Object.Instantiate(Resources.Load<GameObject>(eftName));
        eft.name = name;
        // Passing worldPositionStays as false keeps the prefab's local position, rotation and
        // scale under the panel.
        eft.transform.SetParent(ui_EffectPanel, false);
        mEffects[name] = eft;
    }

    public void removeEffect(string name)
    {
        GameObject eft;
        if (mEffects.TryGetValue(name, out eft))
        {
            mEffects.Remove(name);
            Object.Destroy(eft);
        }
    }

    public GameObject getEffect(string name)
    {
        GameObject eft;
        mEffects.TryGetValue(name, out eft);
        // Returns null when no effect has that name.
        return eft;
    }

    /// <summary>
    /// 特效不播放动画, 立即完成
    /// </summary>
    public void onCompeleteEffect(string name, UnityAction onComplete)
    {
        if (onComplete != null)
        {
            onComplete();
        }
    }

    public void ShowAllEffect(bool isShow)
    {
        foreach (GameObject eft in mEffects.Values)
        {
            eft.SetActive(isShow);
        }
    }

    public void showScreenHit(Vector2 pos)
    {
        ui_ScreenHit.position = new Vector3(pos.x, pos.y, 0);
        ui_ScreenHit.gameObject.SetActive(true);
    }
    #endregion

    public Camera GetCamera(UICameraEnum type)
    {
        switch (type)
        {
            case UICameraEnum.Camera_MainUI:
                return ui_Camera_MainUI;
            case UICameraEnum.Camera_TipUI:
                return ui_Camera_TipUI;
            case UICameraEnum.Camera_3D:
                return ui_modelCamera;
            case UICameraEnum.camera_map:
                return Camera_map;
        }
        // Any camera type not listed above returns null.
        return null;
    }

    /// <summary>
    /// 界面资源加载时是否显示加载遮罩
    /// </summary>
    public void ChangeListener(bool isOpen)
    {
        mListenLoad = isOpen;
    }

    /// <summary>
    /// 打开或屏蔽输入(屏蔽时显示全屏遮罩)
    /// </summary>
    public void ChangeInputStatus(bool isOpen)
    {
        ui_InputMask.gameObject.SetActive(!isOpen);
    }

    #region 引导
    public void createNewbie(GameObject go)
    {
        // Newbie guides go straight under ui_GuideView. closeGuideChildView clears only
        // ui_GuideChildView, so it leaves them in place.
        go.transform.SetParent(ui_GuideView, false);
        ui_GuideView.gameObject.SetActive(true);
    }

    public void createWeakGuide(GameObject go, int guideId, BaseEvent evt)
    {
        // Clearing first keeps at most one weak guide in the child view.
        closeGuideChildView();
        go.transform.SetParent(ui_GuideChildView, false);
        mCurWeakGuide = go;
        ui_GuideView.gameObject.SetActive(true);
    }

    public void closeGuideChildView()
    {
        // Destroy takes effect only at the end of the frame, so the children remain until then.
        // mCurWeakGuide is cleared at once, so curWeakGuideIsNull returns true immediately.
        for (int i = ui_GuideChildView.childCount - 1; i >= 0; i--)
        {
            Object.Destroy(ui_GuideChildView.GetChild(i).gameObject);
        }
        mCurWeakGuide = null;
    }

    public bool curWeakGuideIsNull()
    {
        return mCurWeakGuide == null;
    }

    public void displayGuide()
    {
        ui_GuideView.gameObject.SetActive(true);
    }

    public void isShowGuide(bool isShow)
    {
        ui_GuideView.gameObject.SetActive(isShow);
    }
    #endregion

    /// <summary>
    /// 弹出层里是否有正在显示的界面
    /// </summary>
    public bool isViewShowInViewPoolPanel()
    {
        // Only direct children are checked, and only by their own active flag; deeper children are
        // ignored.
        for (int i = 0; i < ui_Panel.childCount; i++)
        {
            if (ui_Panel.GetChild(i).gameObject.activeSelf)
            {
                return true;
            }
        }
        return false;
    }
}

/// <summary>
/// 弱引导提示: 显示与提示类型同名的提示
/// </summary>
public class WeakGuideTipView
{
    public GameObject go;

    /// <summary>
    /// The tip stays hidden until display is called.
    /// </summary>
    public void DoStart(GameObject go)
    {
        this.go = go;
        go.SetActive(false);
    }

    public void display(WeakGuideTipEnum type)
    {
        for (int i = 0; i < go.transform.childCount; i++)
        {
            Transform child = go.transform.GetChild(i);
            // Children are matched against the enum value's name, so each value needs a child with
            // exactly that name.
            child.gameObject.SetActive(child.name == type.ToString());
        }
        go.transform.Find(type.ToString()).gameObject.SetActive(true);
        go.SetActive(true);
    }
}
