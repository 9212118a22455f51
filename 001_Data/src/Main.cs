/*
 * Persistent game root that runs startup and pumps per-frame managers. Awake sets platform and
 * frame settings, loads the common bundle and configuration, loads the binary data tables, adds
 * the helper components and builds the game state machine. It then sets up the guide and input and
 * pushes CommonView. Update drives the state machine, input, connection and frame callbacks every
 * frame, and Escape closes the last window. The class also keeps the chosen language and the
 * notices from the server, and on pause or resume it handles notifications, refreshes and the
 * network check.
 */
using UnityEngine;
using System;
using UnityEngine.Events;
using System.Collections.Generic;
using System.Text;
using DG.Tweening;

public class Main : SingletonBehaviour<Main>
{
    public RuntimePlatform platform;
    /// <summary>
    /// True only when running inside the Windows or macOS editor. It is set in Awake.
    /// </summary>
    [HideInInspector] public static bool isRunInEditor = true;
    AssetBundle shaderRes;
    public enum EnumGameState
    {
        Invalid = 0,
        UpdateRes = 2,
        Login = 3,
        Character = 4,
        Main = 6
    }

    /// <summary>
    /// Field behind CurrentState. changeState writes it, while getCurrentState reads the state
    /// machine instead.
    /// </summary>
    EnumGameState _CurrentState = EnumGameState.Login;
    public EnumGameState CurrentState
    {
        get { return _CurrentState; }
        set { _CurrentState = value; }
    }

    public string CurLanguage
    {
        get
        {
            // A stored preference wins. Without one, the system language is used, then the app
            // config language if that is empty. The result is saved, so later reads return the
            // same value.
            string lan = LocalPlayerPrefs.GetString("CurLanguage", string.Empty);
            if (string.IsNullOrEmpty(lan))
            {
                lan = getSysLanguage();
                if (string.IsNullOrEmpty(lan))
                    lan = AppConfigList.Current.language;

                LocalPlayerPrefs.SetString("CurLanguage", lan);
            }
            return lan;
        }
        set
        {
            LocalPlayerPrefs.SetString("CurLanguage", value);
        }
    }

    StateMatchine<Main> mStateMachine;
    Notices mNotice;

    int i = 0, num;
    bool isstart;
    bool mHasErrorTip;

    public SDKHandler getSDKHandler
    {
        get
        {
            return GameObjectExt.getOrAddComponent<SDKHandler>();
        }
    }


    public override void Awake()
    {
        Caching.CleanCache();
        Debug.LogWarning("----Application Awake-----");

        PushNotifMgr.initPushNotif();
        Application.runInBackground = true;
        platform = Application.platform;
        isRunInEditor = (platform == RuntimePlatform.WindowsEditor ||

                 platform == RuntimePlatform.OSXEditor);
        // Android targets 30 fps and every other platform targets 45.
        if (Application.platform == RuntimePlatform.Android)
        {
            Application.targetFrameRate = 30;
        }
        else
        {
            Application.targetFrameRate = 45;
        }
        // vSync is turned off so that targetFrameRate takes effect.
        QualitySettings.vSyncCount = 0;
        // A value of -1 equals SleepTimeout.NeverSleep, which keeps the screen on.
        Screen.sleepTimeout = -1;
        LSHelp.MyStart(null);
        IOTools.Init();
        shaderRes = BundleAsset.LoadAb("common" + IOTools.abSuffix);

        WindowMgr.Singleton.init();
        ColorEx.Singleton.init();
        // Registers a 180-second timer with TimeInfoMgr that runs a full GC and then unloads
        // unused assets.
        TimeInfoMgr.Singleton.AddTimer(180f, () => { GC.Collect(); Resources.UnloadUnusedAssets(); }, -1);
        AppConfigList.LoadConfigASync();
        if (Application.platform == RuntimePlatform.WindowsEditor || Application.platform == RuntimePlatform.OSXEditor)
        {
            if (AppConfigList.Current.sdk_type == 1)
            {
                Debug.LogError(" ...................... in editor  SDK can not run..........");
            }
        }
        #region
        // If config setup fails, the app quits. Application.Quit does not return from Awake, so
        // InputManager setup and PushView below still run.
        if (!GameConfig.initialize())
        {
            Logger.err("无法初始化配置!");
            Application.Quit();
        }
        else
        {
            GameObject.DontDestroyOnLoad(GameObjectExt);

            // ConfLoader is opened before the three binary table loads and killed after them, so
            // the loads must stay between these two calls.
            ConfLoader.Singleton.init("123456");

            Data.Containers.GameDataManager.Instance.t_languageContainer.loadDataFromBin();
            Data.Containers.GameDataManager.Instance.t_anythingContainer.loadDataFromBin();
            Data.Containers.GameDataManager.Instance.t_resolving_powerContainer.loadDataFromBin();

            ConfLoader.Singleton.kill();
            Debug.LogWarning("---load preuser data end");

            DOTween.Init();
            Debug.LogError("begin initializeSingleton");
            // The helper components and SDK are set up before the state machine and the guide,
            // which are created after them.
            this.initializeSingleton();
            Debug.LogError("initializeSingleton end ");
            this.initializeGameState();

            // Resolution adjustment is skipped only for the Windows standalone player.
            if (Application.platform != RuntimePlatform.WindowsPlayer)
            {
                DeviceDetector.adjustResolution();
            }

            GuideMgr.Singleton.initialize();
            // The config flag Guide equal to 1 turns the guide on. Any other value turns it off.
            if (AppConfigList.Current.Guide == 1) { GuideMgr.Singleton.Toggle(true); }
            else
            { GuideMgr.Singleton.Toggle(false); }

            NewConfLoader.init();
        }

        #endregion
        InputManager.Singleton.initialize();

        UIMgr.Singleton.PushView<CommonView>();
    }


    public void StartRepeat()
    {

        // The isstart flag ensures only one timer is created, however often this is called.
        if (!isstart)
        {
            isstart = true;
            // System.Timers.Timer raises Elapsed on a thread-pool thread every 1000 ms, repeating
            // because AutoReset is true.
            System.Timers.Timer aTimer = new System.Timers.Timer(1000);
            aTimer.Elapsed += new System.Timers.ElapsedEventHandler(Repeat);
            aTimer.AutoReset = true;
            aTimer.Enabled = true;
        }

    }


    public void Repeat(object source, System.Timers.ElapsedEventArgs e)
    {
        // The first tick records the level time once. Every tick then raises the counter and
        // writes it, real startup time and that first value into the login button text.
        if (i == 0)
            num = (int)Time.timeSinceLevelLoad;
        i++;
        SingletonEx<LoginMainCtr>.Singleton.view.ui_ButtonEnterGame.GetComponentInChildren<UnityEngine.UI.Text>().text = i + "true:" + (int)Time.realtimeSinceStartup + "delay:" + num;
    }
    public void theout(object source, System.Timers.ElapsedEventArgs e)
    {

    }
    private void handleGlobalLog(string logString, string stackTrace, LogType type)
    {
        // Every log line is forwarded to Debuger before any of the filtering below.
        Debuger.OnSystemLog(logString, stackTrace, type);
        if (mHasErrorTip)
            return;

        // Only exception logs count, and not those mentioning Network or Socket, and only in Login
        // state or later. Login is 3, Character is 4 and Main is 6. Invalid (0) and UpdateRes (2)
        // are excluded.
        if (logString.Contains("Exception") && !logString.Contains("Network") && !logString.Contains("Socket")
            && this.getCurrentState() >= EnumGameState.Login)
        {
            // The popup and error mask appear only when error logs are enabled in config and no
            // window sits on the Guide layer. The event below is dispatched in both cases.
            if (AppConfigList.Current.open_errorlog == 1 && !SingletonTemplate<WindowManager>.Singleton.hasWindowOnLayer(UILayer.Guide))
            {
                string tip = BeanFactory.getLanguageContent(20001);
                string btn = BeanFactory.getLanguageContent(5583);
                SingletonEx<CommonCtr>.Singleton.ShowThirdView<string>(tip, btn, PopupBtnType.SingleBtn, null, () =>
                  {
                      Debug.LogError("need deal logic ...........");
                      SingletonTemplate<WindowManager>.Singleton.close("PanelErrorMask");
                  }, null, null, null);

                string errorHead = string.Empty;
                if (!string.IsNullOrEmpty(logString))
                {
                    // Keeps the text before the first colon as the error heading. For example,
                    // "NullReferenceException: x" gives "NullReferenceException".
                    errorHead = logString.Split(':')[0];
                }
                SingletonTemplate<WindowManager>.Singleton.open("PanelErrorMask", errorHead + "\n" + stackTrace, UILayout.Center, UILayer.View);
            }
            SingletonTemplate<GlobalED>.Singleton.ED.dispatchEvent(101140, 1);
        }
    }

    void onHandleConfirm()
    {
        Application.Quit();
    }

    void initializeSingleton()
    {
        Debug.LogError("initializeSingleton");
        // Each helper component is added to GameObjectExt only if it is not already there.
        GameObjectExt.getOrAddComponent<CrossThreadQueue>();
        GameObjectExt.getOrAddComponent<CoroutineManager>();
        GameObjectExt.getOrAddComponent<MonoObjectPool>();
        GameObjectExt.getOrAddComponent<SDKHandler>();
        GameObjectExt.getOrAddComponent<UIAtlasManager>();
        GameObjectExt.getOrAddComponent<SceneBundleManager>();
        GameObjectExt.getOrAddComponent<ShareTextureManager>();
        GameObjectExt.getOrAddComponent<AssetBundleRTTManager>();
        QuickSDKMgr.Singleton.init();
    }
    void initializeGameState()
    {
        // The machine is bound to this Main instance, and each registered state becomes reachable
        // through changeState.
        mStateMachine = new StateMatchine<Main>(this);
        mStateMachine.registerState(new UpdateResState());
        mStateMachine.registerState(new CharacterState());
    }

    public void changeState(EnumGameState gameState, object obj = null)
    {
        // This call does nothing until initializeGameState has built the machine. CurrentState is
        // set before the transition runs.
        if (mStateMachine != null)
        {
            CurrentState = gameState;
            mStateMachine.changeState((int)gameState, obj);
        }

    }
    public MainStateParam Param;
    public override void Update()
    {
        if (mStateMachine != null)
        {
            mStateMachine.update();
        }
        InputManager.Singleton.update();
        // The connection manager gets the fixed time step value, not the frame delta.
        ConnectManager.Singleton.update(UnityEngine.Time.fixedDeltaTime);

        FramefuncManager.Update();

        if (UnityEngine.Input.GetKeyDown(KeyCode.Escape))
        {
            WindowMgr.Singleton.closeLastWindow();
        }
    }

    void FixedUpdate()
    {
        FastFrameManager.FixedUpdate();
    }

    void OnGUI()
    {
    }

    public override void OnDestroy()
    {
        base.OnDestroy();
        if (mStateMachine != null)
        {
            mStateMachine.clear();
            mStateMachine = null;
        }

        if (shaderRes != null)
        {
            // Passing true also unloads assets already loaded from the bundle.
            shaderRes.Unload(true);
        }

        // Only the instance that is the singleton stops the connection, so destroying another copy
        // leaves it running.
        if (Main.Singleton != null && Main.Singleton == this)
        {
            SingletonTemplate<ConnectManager>.Singleton.stop();
        }

        SingletonTemplate<QuickSDKMgr>.Singleton.initNotification(true);
    }


    /// <summary>
    /// 获取当前游戏状态
    /// </summary>
    /// <returns></returns>
    public EnumGameState getCurrentState()
    {
        // Casts the machine's integer state back to the enum, so registered state ids must match
        // EnumGameState values.
        return (EnumGameState)mStateMachine.getCurrentState();
    }


    public override void OnLevelWasLoaded(int level)
    {
        // Level 1 skips the base handler. Every other level passes through to it.
        if (level == 1)
            return;

        base.OnLevelWasLoaded(level);
    }

    public void loadSceneWithLoadingParam(string sceneName, EnumGameState state, object param = null)
    {

    }


#region 游戏公告数据

    public void setNotice(byte[] p)
    {
        mNotice = Notices.load(p);
    }

    public void setNotice(string jsonStr)
    {
        mNotice = Notices.load(jsonStr);
    }

    public Notices getNotice()
    {
        return mNotice;
    }

    public List<NoticeJsonData> getNoticeWihtCurLanguage()
    {
        List<NoticeJsonData> list = new List<NoticeJsonData>();
        // Reading CurLanguage here may also store a default language preference. With no notices,
        // the result is an empty list.
        if (mNotice != null && mNotice.Notice.Count > 0)
        {
            string curLanguage = CurLanguage;
            foreach (NoticeJsonData item in mNotice.Notice)
            {
                if (item.languageStr == curLanguage)
                {
                    list.Add(item);
                }
            }
        }

        // Sorts by ascending index. For example, indexes 3, 1 and 2 come out as 1, 2 and 3.
        list.Sort((left, right) =>
            {
                if (left.index > right.index)
                {
                    return 1;
                }
                else if (left.index == right.index)
                    return 0;

                return -1;
            }
        );

        return list;
    }
#endregion

    public override void OnApplicationQuit()
    {
        base.OnApplicationQuit();
    }

    public override void OnApplicationPause(bool paused)
    {
        base.OnApplicationPause(paused);
        // The flag is set before both checks below, which read it.
        QuickSDKMgr.Singleton.IsNotifyInit = true;
        // Pausing schedules notifications with initNotification(false). Resuming clears them,
        // refreshes state through GameBecomeActive and then checks the network.
        if (paused)
        {
            if (QuickSDKMgr.Singleton.IsNotifyInit)
                QuickSDKMgr.Singleton.initNotification(false);

        }
        else
        {
            if (QuickSDKMgr.Singleton.IsNotifyInit)
                QuickSDKMgr.Singleton.clearNotification();
            GameBecomeActive();
        }
        if (!paused)
        {
            ReConnectUtils.checkNetwork();
        }
    }
    public void GameBecomeActive()
    {
        // After resume, march paths, the main interface and map tile events are refreshed, and the
        // map's follow object is cleared.
        SingletonTemplate<MarchPathMgr>.Singleton.RefeshOnApplicationBecomeActive();
        SingletonEx<MainInterfaceCtr>.Singleton.RefeshOnApplicationBecomeActive();
        RegionMapManager.Singleton.refreshAllTileEvt();
        RegionMapManager.Singleton.cleanFollowObj();
    }
    public string getSysLanguage()
    {
        string lan = string.Empty;
        // 获取系统语言
        SystemLanguage userLang2 = Application.systemLanguage;
        // Simplified and generic Chinese both map to "chinese". Any language not listed falls back
        // to "english", so the result is never empty.
        switch (userLang2)
        {
            case SystemLanguage.English:
                lan = "english";
                break;
            case SystemLanguage.ChineseSimplified:
            case SystemLanguage.Chinese:
                lan = "chinese";
                break;
            case SystemLanguage.ChineseTraditional:
                lan = "traditional_chinese";
                break;
            default:
                lan = "english";
                break;
        }
        Debug.LogError("set game language with system language =" + lan);
        return lan;
    }
}
