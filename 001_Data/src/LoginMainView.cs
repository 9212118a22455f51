/*
 * Drives the login screen. It binds UI fields by path, shows server, version and scrolling notice
 * text, and gates the enter-game button on QuickSDK init, login and logout events. A click on
 * enter passes through SDK checks, the server's status and trust list, and a cooldown before
 * LoginMainCtr.startLogin runs. A LoginTimeout timer resets the button if no LoginCallBack arrives
 * first. Queue updates open a popup loop that lets the player cancel and close the network, and a
 * license panel opens in a must-agree form while no key3 value is stored.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using cn.sharesdk.unity3d;
using CLRSharp;
using Data.Beans;
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// UIView subclass whose ui_ fields are filled by AutoSetGoProperty in OnLoadCompleted, so none of
/// them may be read before that call.
/// </summary>
public class LoginMainView : UIView
{
    #region 属性
    /// <summary>
    /// Delay passed to TimeInfoMgr.AddTimer; if onLoginCallBack does not stop the timer first,
    /// canLoginText resets the button and shows the timeout popup.
    /// </summary>
    private const float LoginTimeout = 15f;
    /// <summary>
    /// Holds the "Login" cooldown entry; onEnterGame adds it with 15 * 1000 = 15000 and
    /// onLoginCallBack clears it once a login result arrives.
    /// </summary>
    private CoolDownManager mCooldownManager = new CoolDownManager();
    public ThreadContext context;
    public ICLRType wantType;
    public object typeObj;
    /// <summary>
    /// Amount subtracted from the notice text's local x on each frame in playMoveAnimation;
    /// displayAnnouncePanel sets it to 5 before any scroll starts.
    /// </summary>
    private int mSpeed = 1;
    /// <summary>
    /// Selects the button panel showUserLience shows: may shows only the close button, must shows
    /// the agree button and a cancel button that quits the game.
    /// </summary>
    private enum UserLisenceType
    {
        may = 0, must = 1
    }
    // 背景
    [AutoGoProperty(relaPath = "backgroundBg")]
    public Transform ui_backgroundBg;
    // servertext
    [AutoGoProperty(relaPath = "LoginMainFinalInterfaceView/Server/Text")]
    public Text ui_TextServer;
    [AutoGoProperty(relaPath = "LoginMainFinalInterfaceView/EnterGame/Server/des")]
    public Text ui_TextServerDes;
    [AutoGoProperty(relaPath = "LoginMainFinalInterfaceView/Server/Text_shadow")]
    public Text ui_Placeholder;
    [AutoGoProperty(relaPath = "LoginMainFinalInterfaceView/enterGame/InputField")]
    public InputField ui_InputFieldName;
    [AutoGoProperty(relaPath = "LoginMainFinalInterfaceView/Server")]
    public Button ui_ImageServer;
    //进入游戏
    [AutoGoProperty(relaPath = "LoginMainFinalInterfaceView/EnterGame")]
    public Button ui_ButtonEnterGame;
    //公告按钮
    [AutoGoProperty(relaPath = "LoginMainFinalInterfaceView/gameNotice/noticeBgImg")]
    public Button ui_BtnGonggao;
    [AutoGoProperty(relaPath = "LoginMainFinalInterfaceView/gameNotice/announcement")]
    public Button ui_AnnouncementPanel;
    [AutoGoProperty(relaPath = "LoginMainFinalInterfaceView/SelectSever/GameMessage")]
    public Button ui_AccountBtn;                       //账号信息
    //滚动字幕
    [AutoGoProperty(relaPath = "LoginMainFinalInterfaceView/gameNotice/noticeBgImg/Text")]
    public Text ui_AnnounceText;
    [AutoGoProperty(relaPath = "LoginMainFinalInterfaceView/gameNotice/noticeBgImg/AnnounceTextPanel")]
    public Transform ui_AnnounceTextPanel;
    //版本和审核文字
    [AutoGoProperty(relaPath = "LoginMainFinalInterfaceView/enterGame/approveVerTextPanel/banbenTxt/Text")]
    public Text ui_TextVersion;
    [AutoGoProperty(relaPath = "LoginMainFinalInterfaceView/enterGame/approveVerTextPanel/appVerTip")]
    public Text ui_TextApproveTip;
    [AutoGoProperty(relaPath = "LoginMainFinalInterfaceView/enterGame/approveVerTextPanel/tiyantip")]
    public Text ui_TextGameTip;
    [AutoGoProperty(relaPath = "LoginMainFinalInterfaceView/SelectSever/PanelContent")]
    public Transform ui_PanelContent;
    [AutoGoProperty(relaPath = "LoginMainFinalInterfaceView")]
    public Transform ui_LoginMainFinalInterfaceView;

    // #用户隐私协议
    [AutoGoProperty(relaPath = "LoginMainFinalInterfaceView/enterGame/Licenseframe/LicenseBtn")]
    public Button ui_LicenseBtn;                         //弹出按钮
    [AutoGoProperty(relaPath = "ZUI/LoginMainFinalInterfaceView/LicensePanel")]
    public Transform ui_UserLicensePanel;                       //主面板
    [AutoGoProperty(relaPath = "IconFrame/title/Text")]
    public Text ui_LicenseTitle;                         //文本标题
    [AutoGoProperty(relaPath = "IconFrame/SampleList/LicensePanel/ScrollableEmail/LicenseTxtList", hasInit = false)]
    public SampleVerticalContainer ui_LicenseContentList;                      //滚动容器
    [AutoGoProperty(relaPath = "IconFrame/SampleList/LicensePanel/ScrollableEmail/LicenseTxtList/Viewport/Content", hasInit = false)]
    public Transform ui_LicenseContent;                      //滚动容器视角背景
    /// <summary>
    /// Template row for license cells; ui_LicenseTxtContent is its Text and is reused to measure
    /// each paragraph before a cell is built.
    /// </summary>
    [AutoGoProperty(relaPath = "IconFrame/LicenseTxtCell", hasInit = false)]
    public Transform ui_LicenseTxtCell;                      //文本单元
    [AutoGoProperty(relaPath = "IconFrame/LicenseTxtCell/VerticalLayoutGroup/Text", hasInit = false)]
    public Text ui_LicenseTxtContent;                    //文本内容

    [AutoGoProperty(relaPath = "IconFrame/MayBtnPanel")]
    public Transform ui_MayBtnPanel;                       //可选条款按钮面板
    [AutoGoProperty(relaPath = "IconFrame/MayBtnPanel/sureBtn")]
    public Button ui_SureBtn;                            //确认按钮
    [AutoGoProperty(relaPath = "IconFrame/MayBtnPanel/sureBtn/Text")]
    public Text ui_SureBtnTxt;                           //确认按钮文字
    [AutoGoProperty(relaPath = "IconFrame/MustBtnPanel")]
    public Transform ui_MustBtnPanel;                      //必选条款按钮面板
    [AutoGoProperty(relaPath = "IconFrame/MustBtnPanel/CancelBtn")]
    public Button ui_CancelBtn;                           //拒绝按钮
    [AutoGoProperty(relaPath = "IconFrame/MustBtnPanel/CancelBtn/Text")]
    public Text ui_CancelBtnTxt;                          //拒绝按钮文字
    [AutoGoProperty(relaPath = "IconFrame/MustBtnPanel/okBtn")]
    public Button ui_OKBtn;                               //同意按钮
    [AutoGoProperty(relaPath = "IconFrame/MustBtnPanel/okBtn/Text")]
    public Text ui_OKBtnTxt;                              //同意按钮文字

    #endregion
    #region 自定义属性
    /// <summary>
    /// Scrolling clone of ui_AnnounceText; the marquee coroutines stop when it reads as null, which
    /// Unity also reports after the clone has been destroyed.
    /// </summary>
    private GameObject curAnnounceText = null;
    private GameObject tempAnnounceText;
    /// <summary>
    /// Notice titles for the current language, rebuilt on each displayAnnouncePanel call.
    /// </summary>
    private List<string> announceList;
    private int curIdx;
    /// <summary>
    /// Id returned by TimeInfoMgr.AddTimer for the login timeout, kept so that onLoginCallBack and
    /// OnDestroy can stop that timer.
    /// </summary>
    private long mCoroutineID;
    /// <summary>
    /// Titles waiting to scroll; animFlow refills it from announceList each time it drains, so the
    /// notices repeat.
    /// </summary>
    private Queue<string> mNormalQueue;
    /// <summary>
    /// Half the panel width: the entry x on the right, and its negative bounds the exit on the
    /// left.
    /// </summary>
    private float mSrcPos;
    /// <summary>
    /// Text of the current queue popup, reused by onCancelQueue and notCancelQueue so every popup
    /// in the loop shows the same wait message.
    /// </summary>
    private string queueStr;
    private int tsetI;

    #endregion
    /// <summary>
    /// AutoSetGoProperty must run before anything else here, since every later line reads ui_
    /// fields. The view is then registered on LoginMainCtr so the controller can reach it.
    /// </summary>
    public override void OnLoadCompleted()
    {
        base.OnLoadCompleted();
        AutoSetGoProperty(this);
        SingletonEx<LoginMainCtr>.Singleton.view = this;
        RootObject.SetActive(true);
        ZUIFixScreen.init(ui_backgroundBg);
        SingletonBehaviour<Main>.Singleton.CurrentState = global::Main.EnumGameState.Login;
        SingletonEx<Common_SecCtr>.Singleton.hideLockSreen();
        AudioAssetManager.Singleton.PlayBGMById(2);
        // The final interface canvas renders through the main UI camera of CommonCtr's view, so
        // that view must already exist.
        ui_LoginMainFinalInterfaceView.gameObject.getComponent<Canvas>().worldCamera = SingletonEx<CommonCtr>.Singleton.view.ui_Camera_MainUI;
        // Format string 20285 is filled with the app version, then text 19801098 is appended after
        // three spaces.
        ui_TextApproveTip.text = string.Format(BeanFactory.getLanguageContent(20285), GameConfig.VersionConfig.AppVer) + "   " + BeanFactory.getLanguageContent(19801098);
        ui_TextGameTip.text = StrFixedLanguage.gameTip;
        ui_TextServerDes.text = BeanFactory.getLanguageContent(20309);
        ui_Placeholder.text = BeanFactory.getLanguageContent(20303);
        // Wires the placeholder to the name field; limitLength is set after DoStart and caps input
        // at 255.
        var com = new InputfieldComp();
        com.DoStart(ui_InputFieldName.gameObject, ui_Placeholder);
        com.limitLength = 255;

        SingletonTemplate<GuideMgr>.Singleton.EndGuideProcess();//离开当前登录界面

        ui_LicenseTitle.text = BeanFactory.getLanguageContent(19801131);
        ui_SureBtnTxt.text = BeanFactory.getLanguageContent(30011);
        ui_OKBtnTxt.text = BeanFactory.getLanguageContent(19801128);
        ui_CancelBtnTxt.text = BeanFactory.getLanguageContent(20052);

        // The license panel starts hidden; checkShowUserLis or the license button opens it.
        hideUserLience();

        // With QuickSDK on Android, IOS or Windows, the typed name field is hidden. If
        // IsChangeCount is set, the button is enabled at once; otherwise sdkLoginDelay disables it
        // and drives SDK init or login.
        if (AppConfigList.Current.sdk_type == (int)SdkLoginType.quicksdk)
        {
            if (GameConfig.getDeviceType() == "Android"
            || GameConfig.getDeviceType() == "IOS" || GameConfig.getDeviceType() == "Windows")
            {
                ui_InputFieldName.gameObject.SetActive(false);
                if (SingletonTemplate<QuickSDKMgr>.Singleton.IsChangeCount == true)
                {
                    ui_ButtonEnterGame.interactable = true;
                }
                else
                {
                    sdkLoginDelay();
                }
            }
        }
        // Writes the enter label, builds the notice marquee and fills the server and name text.
        setupView();
        loadCommonUIAtlas();
    }

    #region 加载
    public void loadCommonUIAtlas()
    {
        string[] preLoadArray = {
            "ditu"
        };
        foreach (var i in preLoadArray) SingletonTemplate<Res>.Singleton.LoadUIAtlas(i);
    }
    /// <summary>
    /// Connects SDK, login and notice-download events to this view; OnDestroy removes the same six.
    /// The enter, server and announcement buttons are cleared before AddListener, so a repeated
    /// call keeps one handler on each.
    /// </summary>
    public override void AddListener()
    {
        base.AddListener();
        GlobalED.addListener(EventId.LoginQueueUpdate, onLoginQueue);
        GlobalED.addListener(EventId.LoginCallBack, onLoginCallBack);
        GlobalED.addListener(EventId.announceDownSuc, displayAnnouncePanel);
        GlobalED.addListener(EventId.QuickSDKInitCMP, onSDKInitCMP);
        GlobalED.addListener(EventId.QuickSDKLoginCMP, onSDKLoginCMP);
        GlobalED.addListener(EventId.QuickSDKLogoutCMP, onLogoutCMP);
        ui_ButtonEnterGame.onClick.RemoveAllListeners();
        ui_ButtonEnterGame.onClick.AddListener(onEnterGame);
        ui_ImageServer.onClick.RemoveAllListeners();
        ui_ImageServer.onClick.AddListener(onServerBtnClicked);
        ui_AnnouncementPanel.onClick.RemoveAllListeners();
        ui_AnnouncementPanel.onClick.AddListener(onAnnouncement);
        ui_LicenseBtn.onClick.AddListener(onLienceClick);
        ui_SureBtn.onClick.AddListener(hideUserLience);
        ui_OKBtn.onClick.AddListener(hideUserLience);
        ui_CancelBtn.onClick.AddListener(quitGame);
        ui_AccountBtn.onClick.AddListener(onZhanghaoxinxi);
    }

    /// <summary>
    /// Stops the marquee coroutines by name and the login timeout timer, and removes the global
    /// event handlers registered in AddListener.
    /// </summary>
    public override void OnDestroy()
    {
        base.OnDestroy();
        CoroutineManager.Singleton.StopCoroutine("playMoveAnimation");
        CoroutineManager.Singleton.StopCoroutine("animFlow");
        SingletonBase<TimeInfoMgr>.Singleton.StopTimer(mCoroutineID);
        GlobalED.removeListener(EventId.LoginQueueUpdate, onLoginQueue);
        GlobalED.removeListener(EventId.LoginCallBack, onLoginCallBack);
        GlobalED.removeListener(EventId.announceDownSuc, displayAnnouncePanel);
        GlobalED.removeListener(EventId.QuickSDKInitCMP, onSDKInitCMP);
        GlobalED.removeListener(EventId.QuickSDKLoginCMP, onSDKLoginCMP);
        GlobalED.removeListener(EventId.QuickSDKLogoutCMP, onLogoutCMP);
    }
    /// <summary>
    /// Starts an async load of each listed model name, with no callbacks.
    /// </summary>
    public void loadCommonModel()
    {
        string[] preLoadArray = {
            "FightSceneModel"
        };
        foreach (var i in preLoadArray) SingletonTemplate<Res>.Singleton.AsyncLoadModel(i, null, null);
    }
    #endregion

    #region 事件
    /// <summary>
    /// After SDK init, sets the enter label to 20216, the same waiting label sdkLoginDelay uses;
    /// interactable is not changed here, so onSDKLoginCMP is what enables the button.
    /// </summary>
    private void onSDKInitCMP(BaseEvent evt) //初始化成功
    {
        Logger.err("---------QuickSDK初始化成功收到事件-------------");
        GlobalED.removeListener(101214, onSDKInitCMP);
        ui_ButtonEnterGame.GetComponentInChildren<Text>().text = BeanFactory.getLanguageContent(20216);
    }

    /// <summary>
    /// On SDK login success, enables the enter button with the idle label 10307 and checks whether
    /// the must-agree license has to open.
    /// </summary>
    private void onSDKLoginCMP(BaseEvent evt) //登录成功
    {
        Logger.err("---------QuickSDK登陆成功收到事件-------------");
        ui_ButtonEnterGame.interactable = true;
        ui_ButtonEnterGame.GetComponentInChildren<Text>().text = BeanFactory.getLanguageContent(10307);
        checkShowUserLis();
    }

    /// <summary>
    /// Logout results are routed by QuickSDKMgr.Purpose, which is reset to Normal first.
    /// CallForCheckToken, set by onTokenCheckFail, re-enables entry; CallForNullToken, set by
    /// onEnterGame when the uid is empty, starts a new SDK login. A Normal logout changes nothing
    /// on this screen.
    /// </summary>
    private void onLogoutCMP(BaseEvent evt) //登出
    {
        Logger.err("---------QuickSDKLogout成功收到事件-------------");

        if (SingletonTemplate<QuickSDKMgr>.Singleton.Purpose == LogoutPurpose.CallForCheckToken)
        {
            SingletonTemplate<QuickSDKMgr>.Singleton.Purpose = LogoutPurpose.Normal;
            ui_ButtonEnterGame.interactable = true;
            ui_ButtonEnterGame.GetComponentInChildren<Text>().text = BeanFactory.getLanguageContent(10307);
        }
        else if (SingletonTemplate<QuickSDKMgr>.Singleton.Purpose == LogoutPurpose.CallForNullToken)
        {
            SingletonTemplate<QuickSDKMgr>.Singleton.Purpose = LogoutPurpose.Normal;
            SingletonTemplate<QuickSDKMgr>.Singleton.doLogin();
        }
    }
    /// <summary>
    /// Puts the button into the waiting state, then takes the step the SDK still needs. If it is
    /// not inited, reInitSDK runs and onSDKInitCMP follows. If it is inited but not logged in,
    /// doLogin runs and onSDKLoginCMP follows. If it is already logged in, the button is enabled at
    /// once and the license check runs, as onSDKLoginCMP would.
    /// </summary>
    private void sdkLoginDelay()
    {
        ui_ButtonEnterGame.GetComponentInChildren<Text>().text = BeanFactory.getLanguageContent(20216);
        ui_ButtonEnterGame.interactable = false;
        if (!SingletonTemplate<QuickSDKMgr>.Singleton.IsSdkInited) //如果没有初始化，重新初始化
        {
            SingletonTemplate<QuickSDKMgr>.Singleton.reInitSDK();
        }

        else //如果没有登录，或者当前有账号登陆但token不合法，重新登陆一次
        {
            if (!SingletonTemplate<QuickSDKMgr>.Singleton.isLogin())
            {
                SingletonTemplate<QuickSDKMgr>.Singleton.doLogin();
            }
            else
            {
                ui_ButtonEnterGame.interactable = true;
                ui_ButtonEnterGame.GetComponentInChildren<Text>().text = BeanFactory.getLanguageContent(10307);
                checkShowUserLis();
            }
        }
    }

    /// <summary>
    /// A login result ends the timeout timer and clears mCooldownManager, so canLoginText is not
    /// expected to run for this attempt.
    /// </summary>
    void onLoginCallBack(BaseEvent evt)
    {
        SingletonBase<TimeInfoMgr>.Singleton.StopTimer(mCoroutineID);
        mCooldownManager.clear();
    }
    void setupView()
    {
        ui_ButtonEnterGame.GetComponentInChildren<Text>().text = BeanFactory.getLanguageContent(10307);
        displayAnnouncePanel();
        displayServerAndAcountText();
    }
    /// <summary>
    /// The name field is prefilled and hooked only while it is visible, that is, when the QuickSDK
    /// branch did not hide it. Edits are saved to key1, and the child Text is set directly so the
    /// shown text matches at once. ServerName holds a language id, so int.Parse throws
    /// FormatException on a non-numeric value.
    /// </summary>
    public void displayServerAndAcountText()
    {
        if (ui_InputFieldName.gameObject.activeSelf)
        {
            ui_InputFieldName.onEndEdit.AddListener(OnNameEditEnd);
            string _randomtName = SingletonEx<PlaceSelectCtr>.Singleton.GetRandomUserName();
            ui_InputFieldName.text = _randomtName;
            if (ui_InputFieldName.transform.FindChild("Text") != null)
            {
                ui_InputFieldName.transform.FindChild("Text").GetComponent<Text>().text = _randomtName;
            }
        }
        if (ServerList.CurrentServer != null)
        {
            ui_TextServer.text = BeanFactory.getLanguageContent(int.Parse(ServerList.CurrentServer.ServerName));
        }
        else
        {
            Debug.LogError("ServerList.CurrentServer=====null");
        }
    }

    /// <summary>
    /// Rebuilds the notice marquee from the current-language titles; it is also the announceDownSuc
    /// handler, so it can run again while a scroll is in progress.
    /// </summary>
    public void displayAnnouncePanel(BaseEvent evt = null)
    {
        // i stays at 1 on every pass, so each iteration destroys the current second child until
        // only the first child remains; DestroyImmediate lowers childCount at once, which is what
        // ends the loop.
        for (int i = 1;i < ui_AnnounceTextPanel.childCount;i--, i++)
            GameObject.DestroyImmediate(ui_AnnounceTextPanel.GetChild(i).gameObject);
        // A destroyed older clone reads as null, so any earlier playMoveAnimation loop exits at
        // its next check as well.
        CoroutineManager.Singleton.StopCoroutine("animFlow");
        mNormalQueue = new Queue<string>();
        announceList = new List<string>();
        mSpeed = 5;

        List<NoticeJsonData> noticeList = SingletonBehaviour<Main>.Singleton.getNoticeWihtCurLanguage();
        for (int i = 0;i < noticeList.Count;i++)
        {
            announceList.Add(noticeList[i].title);
        }

        // The template stays hidden when there are no titles, so an empty notice list shows no
        // text and starts no coroutine.
        ui_AnnounceText.gameObject.SetActive(false);
        if (announceList.Count > 0)
        {
            ui_AnnounceText.gameObject.SetActive(true);
            curAnnounceText = GameObject.Instantiate(ui_AnnounceText.gameObject);
            curAnnounceText.transform.SetParent(ui_AnnounceTextPanel);
            curAnnounceText.transform.localScale = ui_AnnounceText.transform.localScale;
            curAnnounceText.GetComponent<Text>().text = announceList[0];
            curAnnounceText.gameObject.SetActive(true);
            curAnnounceText.GetComponent<Text>().FixTextBoundsToItsContent();
            // Left-aligns the clone at x = -panelWidth/2 + textWidth/2; for example, a panel of
            // 400 and text of 100 give -150, which puts the text's left edge on the panel's left
            // edge.
            curAnnounceText.transform.localPosition = new Vector3(-ui_AnnounceTextPanel.GetComponent<RectTransform>().rect.width * 0.5f + curAnnounceText.GetComponent<RectTransform>().sizeDelta.x * 0.5f, ui_AnnounceText.transform.localPosition.y, ui_AnnounceText.transform.localPosition.z);
            curIdx = 0;
            CoroutineManager.Singleton.StartCoroutine(animFlow());
        } 
    }
    /// <summary>
    /// Shows the announcement button if it is bound; onAnnouncement hides it again.
    /// </summary>
    public void displayAnnounce()
    {
        if ((ui_AnnouncementPanel != null))
        {
            ui_AnnouncementPanel.gameObject.SetActive(true);
        }
    }
    /// <summary>
    /// Hides the button and opens the announcement view through AnnouncementCtr, passing false.
    /// </summary>
    void onAnnouncement()
    {
        ui_AnnouncementPanel.gameObject.SetActive(false);
        SingletonEx<AnnouncementCtr>.Singleton.openAnnounceView(false);
    }

    /// <summary>
    /// Refills the queue with every title, then waits on a scroll pass. playMoveAnimation starts
    /// animFlow again when the queue empties, so the titles cycle until the clone is destroyed.
    /// </summary>
    IEnumerator animFlow()
    {
        for (int i = 0;i < announceList.Count;i++)
        {
            mNormalQueue.Enqueue(announceList[i]);
        }
        if (curAnnounceText == null)
        {
            CoroutineManager.Singleton.StopCoroutine("animFlow");
            CoroutineManager.Singleton.StopCoroutine("playMoveAnimation");
        }
        else
            yield return CoroutineManager.Singleton.StartCoroutine(playMoveAnimation());
    }
    /// <summary>
    /// Scrolls each queued title from right to left. It starts just past the right edge, at x =
    /// panelWidth/2 + textWidth/2, and moves mSpeed left per frame until x reaches -(panelWidth/2)
    /// - textWidth/2. With a panel of 400, text of 100 and speed 5, that runs from 250 to -250: 500
    /// units, or 100 frames.
    /// </summary>
    private IEnumerator playMoveAnimation()
    {
        curAnnounceText.GetComponent<Text>().enabled = true;
        while (mNormalQueue.Count > 0)
        {
            if (curAnnounceText == null)
            {
                CoroutineManager.Singleton.StopCoroutine("playMoveAnimation");
                CoroutineManager.Singleton.StopCoroutine("animFlow");
                break;
            }
            curAnnounceText.GetComponent<Text>().text = mNormalQueue.Dequeue();
            // Fitting the bounds first makes sizeDelta.x the width of the new title, which both
            // the start and end positions use.
            curAnnounceText.GetComponent<Text>().FixTextBoundsToItsContent();
            mSrcPos = ui_AnnounceTextPanel.GetComponent<RectTransform>().rect.width * 0.5f;
            curAnnounceText.transform.setLocalX(mSrcPos + curAnnounceText.GetComponent<RectTransform>().sizeDelta.x * 0.5f);
            // Holds one frame at the start position before moving.
            yield return null;
            while (curAnnounceText != null && curAnnounceText.transform.localPosition.x > -mSrcPos - curAnnounceText.GetComponent<RectTransform>().sizeDelta.x * 0.5f)
            {
                curAnnounceText.transform.translateLocalX(-mSpeed);
                yield return null;
            }
        }
        // Restarts only while the clone still exists; a destroyed clone ends the cycle here.
        if (curAnnounceText != null)
        {
            yield return CoroutineManager.Singleton.StartCoroutine(animFlow());
        }
    }

    /// <summary>
    /// Builds the queue message from the wait value and InQueueNum; the value goes through
    /// int.Parse, so it must fit an int. Below 60000 the wait reads "&lt;1" plus text lang_4925.
    /// Otherwise NumberTimeFormat with "HH-MM" is used, each ":" is replaced by text lang_4926, and
    /// lang_4925 is appended. Null data shows lang_4927 alone.
    /// </summary>
    void onLoginQueue(BaseEvent evt)
    {
        queueStr = string.Empty;
        if (evt.Data != null)
        {
            long time = int.Parse(evt.Data.ToString());
            if (time < 60000)
            {
                queueStr = string.Format(BeanFactory.getLanguageContent((Convert.ToInt16(StrFixedLanguage.lang_4924))),SingletonEx<LoginMainCtr>.Singleton.Model.InQueueNum)
                    + "<1" + BeanFactory.getLanguageContent((Convert.ToInt16(StrFixedLanguage.lang_4925)));
            }
            else
            {

                string str = StringUtils.NumberTimeFormat(time, "HH-MM");
                str = str.Replace(":", BeanFactory.getLanguageContent((Convert.ToInt16(StrFixedLanguage.lang_4926))));
                str += BeanFactory.getLanguageContent((Convert.ToInt16(StrFixedLanguage.lang_4925)));
                queueStr = string.Format(BeanFactory.getLanguageContent((Convert.ToInt16(StrFixedLanguage.lang_4924))), SingletonEx<LoginMainCtr>.Singleton.Model.InQueueNum) + str;
            }
        }
        else
        {
            queueStr = BeanFactory.getLanguageContent((Convert.ToInt16(StrFixedLanguage.lang_4927)));
        }
        // The popup's ok handler is onCancelQueue, so confirming leads to the cancel question;
        // notCancelQueue rebuilds this same chain.
        SingletonEx<CommonCtr>.Singleton.showThirdView<string>(queueStr, BeanFactory.getLanguageContent(20001))
            .setOk(null, onCancelQueue).onOkBtn();
    }

    /// <summary>
    /// Asks the player to confirm leaving the queue under title 20217: ok goes to cancelQueue,
    /// cancel goes to notCancelQueue, which reopens the queue popup.
    /// </summary>
    void onCancelQueue()
    {
        SingletonEx<CommonCtr>.Singleton.showThirdView<string>(queueStr, BeanFactory.getLanguageContent(20217))
            .setOk(null, cancelQueue)
            .setCancel(null, notCancelQueue);
    }

    /// <summary>
    /// reqCancelQueue runs before NetworkManager.close, while the connection is still open; the
    /// lock screen is then dropped and the button label set to lang_4961.
    /// </summary>
    private void cancelQueue()
    {
        SingletonEx<LoginMainCtr>.Singleton.reqCancelQueue();
        SingletonEx<Common_SecCtr>.Singleton.hideLockSreen();
        SingletonTemplate<NetworkManager>.Singleton.close();
        ui_ButtonEnterGame.GetComponentInChildren<Text>().text = BeanFactory.getLanguageContent((Convert.ToInt16(StrFixedLanguage.lang_4961)));
    }

    private void notCancelQueue()
    {
        SingletonEx<CommonCtr>.Singleton.showThirdView<string>(queueStr, BeanFactory.getLanguageContent(20001))
            .setOk(null, onCancelQueue).onOkBtn();
    }
    #region Shoot
    /// <summary>
    /// Test objects for TestMove: obj3 is a thin bar, obj1 and obj2 are plates at its ends, and
    /// model is the soldier built from soldierId.
    /// </summary>
    public GameObject obj1,obj2,model,obj3,soldier;
    public bool move = true;
    /// <summary>
    /// Ranges for TestMove's middle path point: x is drawn from yLimintMin..yLimit and z from
    /// zLimitMin..zLimit, each scaled by 100 for ToolsEx.GetRandom and back by 0.01.
    /// </summary>
    public float zLimit = 0.5f, yLimit = 0.5f;
    /// <summary>
    /// Percent range for the middle point's x coordinate, scaled by 0.01.
    /// </summary>
    public int startPercent = 20, endPercent = 80;
    public float zLimitMin = 0.2f, yLimintMin = 0.2f;
    public int soldierId = 30305;
    /// <summary>
    /// Appends the asset bundle suffix, creates an empty GameObject with that name, and parents a
    /// fresh copy of the Res effect under it. The wrapper is what gets returned, so callers move
    /// the effect through it.
    /// </summary>
    public GameObject instantiateEft(string res, Vector3 _bornPos)
    {
        res = StrFixed.Add_After_assetbundle(res);
        GameObject _parent = new GameObject(res);
        GameObject _mineEffect = SingletonTemplate<Res>.Singleton.InstantiateCEffect(res);
        if (_parent != null)
        {
            GameObject _eftObj = GameObject.Instantiate(_mineEffect) as GameObject;
            _eftObj.transform.ResetTransformParent(_parent.transform);
        }
        return _parent;
    }
    /// <summary>
    /// Looks up effect data by id; returns null when none exists, otherwise the wrapper with a
    /// LsyParticleScale component and its layer set to UI3D.
    /// </summary>
    public GameObject instantiateEft(int eftId, Vector3 _bornPos, Event_Void_EffectMono callback = null)
    {
        EftData _bullectEftData = EftSys.getEftById(eftId);
        GameObject eftobj = null;
        if (_bullectEftData != null)
        {
            eftobj = instantiateEft(_bullectEftData.name, _bornPos);
            LsyParticleScale _particleScale = eftobj.getOrAddComponent<LsyParticleScale>() as LsyParticleScale;
            eftobj.SetGameObjectLayer(LayerMask.NameToLayer("UI3D"));
        }
        return eftobj;
    }
    /// <summary>
    /// Starts Shoot through CoroutineManager.
    /// </summary>
    void test()
    {
        CoroutineManager.Singleton.startCoroutine(Shoot());
    }
    /// <summary>
    /// Flies effect 8 from the origin toward (0,0,4) in a bending arc. Each frame it faces the
    /// target, then rotates by -angle about x, where angle = min(1, remaining/start) * 30: the full
    /// 30 at the start, 15 at half distance, near 0 at the end. It moves forward by min(0.2 *
    /// deltaTime, remaining) and stops within 0.5.
    /// </summary>
    IEnumerator Shoot()
    {
        move = true;
        Vector3 targetPos = Vector3.forward * 4;
        GameObject obj = instantiateEft(8, Vector3.zero);
        obj.transform.position = Vector3.zero;
        float distanceToTarget = Vector3.Distance(obj.transform.position, targetPos);
        float angelmodu = 30;
        while (move)
        {
            obj.transform.LookAt(targetPos);
            var angle = Mathf.Min(1, Vector3.Distance(obj.transform.position, targetPos) / distanceToTarget) * angelmodu;
            obj.transform.rotation *= Quaternion.Euler(Mathf.Clamp(-angle, -42, 42), 0, 0);
            var currentDist = Vector3.Distance(obj.transform.position, targetPos);
            if (currentDist < .5f)
            {
                move = false;
            }
            obj.transform.Translate(Vector3.forward * Mathf.Min((0.2f * Time.deltaTime), currentDist));

            yield return null;
        }
    }
    /// <summary>
    /// Builds the test scene once, reusing each object already set, then sends effect 8 along a
    /// 2-duration Catmull-Rom DOTween path. The path runs from the effect's start, through a random
    /// point (dist, x, z), to obj2's position. With the default fields, dist falls within 0.2..0.8
    /// and x and z within 0.2..0.5.
    /// </summary>
    public void TestMove()
    {
        if (model == null)
        {
            var soldierBean = BeanFactory.getSoldierBean(soldierId);
            model = SingletonTemplate<Res>.Singleton.InstantiateModel(soldierBean.model);
            model.transform.position = Vector3.zero;
        }
        if (obj3 == null)
        {
            obj3 = GameObject.CreatePrimitive(PrimitiveType.Cube);
            obj3.transform.position = Vector3.zero;
            obj3.transform.localScale = new Vector3(1, 0.01f, 0.01f);
        }
        if (obj1 == null)
        {
            obj1 = GameObject.CreatePrimitive(PrimitiveType.Cube);
            obj1.transform.SetParent(obj3.transform);
            // Plates are placed in world space after parenting, at x = -0.5 and 0.5, the bar's
            // ends, since obj3 sits at the origin with x scale 1.
            obj1.transform.position = -Vector3.right * 0.5f;
            obj1.transform.localScale = new Vector3(0.1f, 10, 10);  
        }
        if (obj2 == null)
        {
            obj2 = GameObject.CreatePrimitive(PrimitiveType.Cube);
            obj2.transform.SetParent(obj3.transform);
            obj2.transform.position = Vector3.right * 0.5f;
            obj2.transform.localScale = new Vector3(0.1f, 10, 10);
        }
        Vector3 wantPos = obj2.transform.position;
        GameObject obj = instantiateEft(8, Vector3.zero);
        obj.transform.localPosition = Vector3.zero;
        obj.transform.localRotation = Quaternion.identity;
        Vector3 srcPos = obj.transform.position;
        float x = ToolsEx.GetRandom((int)(yLimintMin * 100), (int)(yLimit * 100)) * 0.01f;
        float z = ToolsEx.GetRandom((int)(zLimitMin * 100), (int)(zLimit * 100)) * 0.01f;
        float dist = ToolsEx.GetRandom(startPercent, endPercent) * 0.01f;
        Vector3 normalizeDir = (wantPos - srcPos).normalized;
        Vector3 midPos = srcPos + normalizeDir * dist ;
        Vector3[] paths = new Vector3[]{srcPos, new Vector3(dist, x, z), wantPos};
        // prePos starts one unit left of the target so the first OnUpdate already has a direction
        // to face.
        Vector3 prePos = wantPos - Vector3.right;
        obj.transform.DOPath(paths, 2, PathType.CatmullRom, PathMode.Full3D, 10)
            .OnComplete(() => {
                Debug.LogError("move end");
                GameObject.DestroyImmediate(obj);
            })
            .OnUpdate(()=>{
                // Turns toward the direction of motion since the last update, blended by
                // fixedDeltaTime * 10; OnComplete destroys the effect.
                var dir = obj.transform.position - prePos;
                dir.Normalize();
                var newRotation = Quaternion.LookRotation(dir);
                obj.transform.rotation = Quaternion.Lerp(obj.transform.rotation, newRotation, Time.fixedDeltaTime * 10);
                prePos = obj.transform.position;
            })
            .SetEase(Ease.Linear);
    }
    #endregion

    /// <summary>
    /// Attempts login to the selected server. It closes any open connection, stores the server id
    /// under key3, which later makes isMustShowLis false, and records it in history. On QuickSDK
    /// devices, an SDK that is not logged in is asked to log in and the click ends. An empty uid
    /// falls back to the typed name; if it is still empty, a CallForNullToken logout lets
    /// onLogoutCMP log in again. Otherwise _uid stays empty for startLogin.
    /// </summary>
    void onEnterGame()
    {
        t_mainmenuBean bean = BeanFactory.getMainMenuBean(1);
        Debug.LogError("点了一次");
        SingletonTemplate<NetworkManager>.Singleton.close();
        LocalPlayerPrefs.SetInt("key3", ServerList.CurrentServer.ServerId);

        string _uid = string.Empty;

        // 最近登录历史添加。
        LoginServerListView.saveServerToHistory(ServerList.CurrentServer.ServerId);
        if (AppConfigList.Current.sdk_type == (int)SdkLoginType.quicksdk)
        {
            if (GameConfig.getDeviceType() == "Android"
            || GameConfig.getDeviceType() == "IOS" || GameConfig.getDeviceType() == "Windows")
            {
                if (!SingletonTemplate<QuickSDKMgr>.Singleton.isLogin())
                {
                    Logger.err("SDK还没有登录");
                    ui_ButtonEnterGame.interactable = false;
                    SingletonTemplate<QuickSDKMgr>.Singleton.doLogin();
                    return;
                }
                else
                {
                    _uid = SingletonTemplate<QuickSDKMgr>.Singleton.getSDKuid();
                    if (_uid.isNullOrEmpty())
                    {
                        _uid = ui_InputFieldName.text;
                    }
                    var _curAccName = _uid;
                    if (string.IsNullOrEmpty(_uid) || string.IsNullOrEmpty(_curAccName))
                    {
                        Logger.err("登录Token不能为空" + _uid);
                        ui_ButtonEnterGame.interactable = false;
                        SingletonTemplate<QuickSDKMgr>.Singleton.doLogout(LogoutPurpose.CallForNullToken);
                        return;
                    }
                }
            }
        }

        // Status 0 admits only names in TrustList, checked against the name field's text. Others
        // get a popup whose message id is Desc parsed as an int, or 10161 when Desc is empty or
        // not a number. Either way the cooldown check below is skipped.
        if (ServerList.CurrentServer.ServerStatus == 0)
        {
            if (ServerList.Singleton.TrustList.Contains(ui_InputFieldName.text))            //白名单允许登录
            {
                mCooldownManager.addCoolDown("Login", (long)(15 * 1000), false);
                SingletonEx<LoginMainCtr>.Singleton.startLogin(_uid);
                // The timer runs canLoginText after LoginTimeout unless onLoginCallBack stops it
                // first.
                mCoroutineID = SingletonBase<TimeInfoMgr>.Singleton.AddTimer(LoginTimeout, canLoginText, 1);
                TipNotifier.Singleton.AddNotify(BeanFactory.getLanguageContent(20218), 2f, true);        // 链接服务器中
            }
            else                                                                            //关闭服务器列表无法登陆
            {
                int id = 0;
                if (string.IsNullOrEmpty(ServerList.CurrentServer.Desc) || !int.TryParse(ServerList.CurrentServer.Desc, out id))
                {
                    id = 10161;
                }
                SingletonEx<CommonCtr>.Singleton.ShowThirdView<string>(BeanFactory.getLanguageContent(20001),
                    BeanFactory.getLanguageContent(id),
                    PopupBtnType.SingleBtn, null);
            }
            return;
        }

        // When isCoolDown reports true, the attempt proceeds and the 15000 entry is added again;
        // otherwise notice 20298 is shown and no login starts.
        if (mCooldownManager.isCoolDown("Login"))
        {
            Debug.LogError("登陆一次");
            mCooldownManager.addCoolDown("Login", (long)(15 * 1000), false);
            SingletonEx<LoginMainCtr>.Singleton.startLogin(_uid);
            ui_ButtonEnterGame.GetComponentInChildren<Text>().text = BeanFactory.getLanguageContent(20216);
            mCoroutineID = SingletonBase<TimeInfoMgr>.Singleton.AddTimer(LoginTimeout, canLoginText, 1);
        }
        else
        {
            Debug.LogError("频繁登陆");
            SingletonEx<CommonCtr>.Singleton.view.AddNotify(20298, 2f, true);
        }
    }

    /// <summary>
    /// Returns false only when the enter button is interactable and shows label 10307, its idle
    /// state; during a login attempt or an SDK wait, the label or interactable differs and server
    /// selection is blocked.
    /// </summary>
    private bool forbidOnclick()
    {
        // 127近期服防止多次点击
        // 127点击进入小于某个值一概不吃
        if (ui_ButtonEnterGame.GetComponentInChildren<Text>().text.Equals(BeanFactory.getLanguageContent(10307))
            && ui_ButtonEnterGame.interactable == true)
        {
            //continue
        }
        else
        return true;
        return false;
    }

    void onServerBtnClicked()
    {
        if (forbidOnclick())
        {
            return;
        }
        SingletonTemplate<UIMgr>.Singleton.PushView<LoginServerListView>();
    }

    /// <summary>
    /// Saves the edited name under key1.
    /// </summary>
    void OnNameEditEnd(string _name)
    {
        LocalPlayerPrefs.SetString("key1", _name); //设置玩家名称String .SET1          
    }

    /// <summary>
    /// Login timeout handler: removes the lock screen, restores label 10307 and shows message
    /// 10157. The null check covers the timer firing after the button has been destroyed.
    /// </summary>
    void canLoginText()
    {
        SingletonEx<Common_SecCtr>.Singleton.hideLockSreen();
        if (ui_ButtonEnterGame == null)
        {
            return;
        }
        ui_ButtonEnterGame.GetComponentInChildren<Text>().text = BeanFactory.getLanguageContent(10307);
        SingletonEx<CommonCtr>.Singleton.ShowThirdView<string>(BeanFactory.getLanguageContent(20001), BeanFactory.getLanguageContent(10157), PopupBtnType.SingleBtn, null);
    }

    /// <summary>
    /// Stops ConnectManager, shows notice 20215 and returns the button to its idle, clickable
    /// state.
    /// </summary>
    public void onServerExcption(int failRes)
    {
        SingletonTemplate<ConnectManager>.Singleton.stop();
        SingletonEx<CommonCtr>.Singleton.view.AddNotify(BeanFactory.getLanguageContent(20215), 2f, true);
        ui_ButtonEnterGame.interactable = true;
        ui_ButtonEnterGame.GetComponentInChildren<Text>().text = BeanFactory.getLanguageContent(10307);
    }

    /// <summary>
    /// Handles a rejected token: stops ConnectManager, shows notice 1832, puts the button in the
    /// waiting state and logs out with CallForCheckToken, so onLogoutCMP re-enables entry.
    /// </summary>
    public void onTokenCheckFail()
    {
        SingletonTemplate<ConnectManager>.Singleton.stop();
        SingletonEx<CommonCtr>.Singleton.view.AddNotify(BeanFactory.getLanguageContent(1832), 2f, true);
        ui_ButtonEnterGame.interactable = false;
        ui_ButtonEnterGame.GetComponentInChildren<Text>().text = BeanFactory.getLanguageContent(20216);
        SingletonTemplate<QuickSDKMgr>.Singleton.doLogout(LogoutPurpose.CallForCheckToken);
    }
    //showUserLis必须弹出
    public void checkShowUserLis()                  //-- 判断是否是新玩家，新玩家显示该界面
    {
        // The must form opens only for a non-empty SDK uid and only while isMustShowLis returns
        // true.
        string userName = SingletonTemplate<QuickSDKMgr>.Singleton.getSDKuid();   //带登录  []
        if (!string.IsNullOrEmpty(userName) && isMustShowLis(userName) == true)
        {
            showUserLience(UserLisenceType.must);
        }
    }

    //判断用户是否选择同意取消变为此账户最终协议
    public bool isMustShowLis(string name)
    {
        // True only when key3 holds no stored value, detected by the -123 default; onEnterGame
        // writes the server id there, so after a first enter attempt the must form no longer
        // opens.
        bool flag = false;
        if (LocalPlayerPrefs.GetInt("key3", -123).ToString().Equals("-123"))
        {
            flag = true;
        }
        else
        {
            flag = false;
        }
        return flag;
    }

    /// <summary>
    /// The license button always opens the may form.
    /// </summary>
    void onLienceClick()
    {
        showUserLience(UserLisenceType.may);
    }

    /// <summary>
    /// Builds the license list on first open, when the content holds 2 children; later opens only
    /// scroll back to index 0. Each id in the text of bean 241 becomes a cell: its language text is
    /// placed in the template Text and fitted, and the resulting sizeDelta is stored with the
    /// string in LicTxtData and used as the cell size.
    /// </summary>
    private void showUserLience(UserLisenceType type)
    {
        if (this.ui_LicenseContent.childCount == 2)
        {
            //生成文本的cell list
            List<int> tplist = BeanFactory.getAnythingBean(241).text.splitStringToIntList();
            List<SampleCell> celllist = new List<SampleCell>();
            foreach (int id in tplist)
            {
                SampleCell cell = new SampleCell();
                ui_LicenseTxtContent.text = BeanFactory.getLanguageContent(id);
                this.ui_LicenseTxtContent.FixTextBoundsToItsContent(false);
                cell.init(ui_LicenseTxtCell.gameObject, new LicTxtData() { size = ui_LicenseTxtContent.transform.rectTransform().sizeDelta, str = ui_LicenseTxtContent.text }, typeof(LicTxtComp));
                cell.setSize(ui_LicenseTxtContent.transform.rectTransform().sizeDelta);
                celllist.Add(cell);
            }
            ui_LicenseContentList.setDatas(celllist);
            ui_LicenseContentList.display();
        }
        else
        {
            ui_LicenseContentList.goToIndex(0);
        }

        ui_UserLicensePanel.gameObject.SetActive(true);
        // Exactly one button panel is active, matching the type.
        ui_MayBtnPanel.gameObject.SetActive(type == UserLisenceType.may);
        ui_MustBtnPanel.gameObject.SetActive(type == UserLisenceType.must);
    }
    private void hideUserLience()
    {
        ui_UserLicensePanel.gameObject.SetActive(false);
    }
    /// <summary>
    /// Declining the must-agree license quits through ConnectManager.
    /// </summary>
    private void quitGame()
    {
        SingletonTemplate<ConnectManager>.Singleton.quitGame(); // 退出游戏。
    }
    /// <summary>
    /// Opens the SDK user center; any result other than CallFunRes.Sucess shows notice 20244.
    /// </summary>
    public void onZhanghaoxinxi()
    {
        CallFunRes _callRes = SingletonTemplate<QuickSDKMgr>.Singleton.enterUserCenter();
        if (_callRes == CallFunRes.Sucess)
        {
            Debug.LogError("进入用户中心成功");
        }
        else
        {
            SingletonEx<CommonCtr>.Singleton.view.AddNotify(BeanFactory.getLanguageContent(20244), 2f, true);
        }
    }
    #endregion
}
