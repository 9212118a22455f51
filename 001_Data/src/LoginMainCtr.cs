/*
 * Drives the client login flow and the steps that follow it. startLogin records the user name and
 * opens the connection, and reqLogin builds the login request. The handlers registered in
 * initService chain resLogin to a player-exist check. For an existing player this leads to a
 * player-info request whose reply initialises user data, preloads city models and starts a
 * periodic sync timer; new players go to place selection instead. EnterReginMap and enterGame
 * optionally download map resources behind a loading screen and then switch to the world map
 * scene. Other handlers cover server prompts, queue position, forced quit and reconnection.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.Events;
using Data;

public class LoginMainCtr : Controller<LoginMainCtr>
{
    public LoginMainView view;

    /// <summary>
    /// Set when a type 7 prompt has stopped the connection and shown the quit dialog;
    /// resForceQuitGame reads it and skips its own logout in that case.
    /// </summary>
    public bool waitingQuitGame;
    private LoginModel _model;
    /// <summary>
    /// Created lazily on the first read while the backing field is null, so reads never return
    /// null.
    /// </summary>
    public LoginModel Model
    {
        get { 
            if(_model == null)
            {
                _model = new LoginModel();
            }
            return _model; 
        }
        set { _model = value; } 
    }

    public string UserName { get; set; }
    public string ActivationCode { get; set; }

    // 是否是新用户 
    private bool isNewUser = false;
    /// <summary>
    /// Identifier of the sync-data timer; zero means none is running, which both addSyncDataTimer
    /// and stopSyncDataTimer rely on.
    /// </summary>
    private long timerId;

    /// <summary>
    /// Last status reported for the map file list download. OnDownMapFileList acts only when a
    /// report differs from it, and EnterReginMap resets it to empty before each download.
    /// </summary>
    private DLSubpackageStatus fileListStatus = DLSubpackageStatus.empty;

    public LoginMainCtr()
    {

    }
    /// <summary>
    /// Binds each server reply type to its handler; the handlers below run only after this
    /// registration.
    /// </summary>
    public override void initService()
    {
        addMsgReceiver<Message.ResLogin>(resLogin);
        addMsgReceiver<Message.ResPlayerInfo>(resPlayerInfo);
        addMsgReceiver<Message.ResCheckPlayerExist>(resCheckPlayerExist);
        addMsgReceiver<Message.ResReconnect>(resReconnect);
        addMsgReceiver<Message.ResQueue>(resQueue);
        addMsgReceiver<Message.ResForceQuitGame>(resForceQuitGame);
        addMsgReceiver<Message.ResPrompt>(resPrompt);
    }
    
    public void displayAnnounce()
    {
        if(view != null)
        {
            view.displayAnnounce();
        }
    }

    /// <summary>
    /// Stores the name that reqLogin later sends, then opens the connection to the currently
    /// selected server.
    /// </summary>
    public void startLogin(string name, string activationCode = null)
    {
        Debug.LogError("连接一次");
        UserName = name;
        ConnectManager.Singleton.connectToServer(ServerList.CurrentServer.ServerUrl, ServerList.CurrentServer.Port);
    }

    /// <summary>
    /// When an SDK channel is present (channel type other than -1), the request is filled from SDK
    /// data; otherwise it is filled from UserName alone with fixed key and token values. Device
    /// details are then attached when available, and the request is sent.
    /// </summary>
    public void reqLogin(string activationCode = null)
    {
        Message.ReqLogin req = new Message.ReqLogin();
        ActivationCode = activationCode;

        if (QuickSDKMgr.Singleton.getChannelType() != -1)
        {
            req.SDKuid = QuickSDKMgr.Singleton.getSDKuid();
            req.LoginKey = UserName;
            if (Application.platform == RuntimePlatform.Android)
            {
                // On Android the key carries two extra parts joined by underscores: for user name
                // abc it becomes abc, an underscore, the main data code, another underscore and
                // the app version.
                req.LoginKey = UserName + "_" + QuickSDKMgr.Singleton.getMainDataCode() + "_" + GameConfig.VersionConfig.AppVer;
            }
            Logger.err("Req Login UserName:" + UserName);
            req.ServerId = ServerList.CurrentServer.ServerId;
            req.PlatformId = QuickSDKMgr.Singleton.getChannelType();
            Logger.err("req.PlatformId: " + req.PlatformId);
            req.LoginTime = TimeUtils.currentMilliseconds();
            req.DeviceType = GameConfig.getDeviceType();
			req.ActiveCode = ActivationCode;
            req.token = QuickSDKMgr.Singleton.getSid();
            req.pushToken = QuickSDKMgr.Singleton.getPushToken();
        }
        else
        {
            req.SDKuid = UserName;
			req.LoginKey = "12345678";
            req.ServerId = ServerList.CurrentServer.ServerId;
            req.PlatformId = -1;
            req.LoginTime = TimeUtils.currentMilliseconds();
            req.DeviceType = GameConfig.getDeviceType();
			req.ActiveCode = ActivationCode;
			req.token = "111111";
            req.pushToken = QuickSDKMgr.Singleton.getPushToken();
        }

        // Device details are optional, so when getMobileInfo returns null the request goes out
        // without them. The UUID fills both UUID and deviceId.
        MobileInfo mobialInfo = QuickSDKMgr.Singleton.getMobileInfo();
        if (mobialInfo != null)
        {
			Debug.LogWarning("发送设备信息到服务器 : " + mobialInfo.ToString());
            req.MobileBrand = mobialInfo.MobileBrand;
            req.MobileModel = mobialInfo.MobileModel;
            req.IOS = mobialInfo.OSVesion;
            req.ScreenH = (int)mobialInfo.ScreenH;
            req.ScreenW = (int)mobialInfo.ScreenW;
            req.UUID = mobialInfo.UUID;
            req.CpuFrequency = mobialInfo.CpuFrequency;
            req.CpuType = mobialInfo.CpuType;
            req.deviceId = mobialInfo.UUID;
        }
        
        this.sendMessage(req);
    }

    /// <summary>
    /// Result code 0 continues with the player-exist check. Code 4 is a token check failure, and
    /// any other code is a server error. Both failure cases report through the view when its root
    /// object exists and log out otherwise.
    /// </summary>
    private void resLogin(RMessage msg)
    {
        // Dispatched for every reply, before the result code is checked.
        GlobalED.Singleton.ED.dispatchEvent(101202, null);
        Message.ResLogin rev = msg.deserialize < Message.ResLogin>();

        if (rev.res == 0)
        {
            Logger.dbg("登录成功！  返回resLogin ");


            
            // The server id is handed to the SDK manager before the next request goes out.
            QuickSDKMgr.Singleton.setServerId(ServerList.CurrentServer.ServerId);
            reqCheckPlayerExist();
        }
        else if(rev.res == 4)
        {
            Logger.err("Token校验失败" + rev.res);
            ConnectingService.hide();
            if(view != null && view.RootObject != null)
            {
                view.onTokenCheckFail();
            }
            else
            {
                ConnectManager.Singleton.logout();
            }
        }
        else
        {
            Logger.err("登陆失败， 原因: " + rev.res);
            if (view != null && view.RootObject != null)
            {
                view.onServerExcption(rev.res);
            }
            else
            {
                ConnectManager.Singleton.logout();
            }
            
        }


    }

    public void reqCheckPlayerExist()
    {
        Message.ReqCheckPlayerExist req = new Message.ReqCheckPlayerExist();
        this.sendMessage(req);  
    }

    /// <summary>
    /// A non-empty user name marks an existing player and leads to reqPlayerInfo. An empty one
    /// marks a new user and opens place selection in the Character game state.
    /// </summary>
    private void resCheckPlayerExist(RMessage msg)
    {
        Message.ResCheckPlayerExist rev = msg.deserialize<Message.ResCheckPlayerExist>();

        // Stars are kept only when the reply has at least one; a null or empty list leaves the
        // previous value in place.
        if (rev.stars != null && rev.stars.Count != 0)
        {
            CommonCtr.Singleton.Model.stars = rev.stars;
        }
        // Read later by resPlayerInfo to send the create-user event once.
        isNewUser = string.IsNullOrEmpty(rev.userName);

		// Makes the next successful resPlayerInfo send the import-user event; that handler then
		// clears the flag.
		DataMgr.Singleton.isFirstEnter = true;
		
        if (!String.IsNullOrEmpty(rev.userName))
        {
            reqPlayerInfo();
        }
        else
        {
            if (!UIMgr.isTopScene<ModulePlaceSelect>())
            {
                UIMgr.Singleton.ReplaceView<ModulePlaceSelect>();
            }
            Main.Singleton.changeState(Main.EnumGameState.Character, null);
        }
    }

    public void reqPlayerInfo()
    {
        Message.ReqPlayerInfo req = new Message.ReqPlayerInfo();
        this.sendMessage(req);
    }

    /// <summary>
    /// On success, stores the user id and server time and initialises user data from the reply. It
    /// then sends the one-off SDK events, preloads city models, starts the sync timer, reports the
    /// language setting and asks for newbie guide info. On failure only event 101028 is dispatched.
    /// </summary>
    private void resPlayerInfo(RMessage msg)
    {
        DebugEX.LogError("请求玩家信息成功");
        Message.ResPlayerInfo rev = msg.deserialize<Message.ResPlayerInfo>();

        if (rev.res == 0)
        {
            QuickSDKMgr.Singleton.setUserId(rev.userId);
            TimeUtils.setServerTime(rev.curTime);

            DataMgr.Singleton.InitUser(rev);


			if(DataMgr.Singleton.isFirstEnter)
			{
				QuickSDKMgr.Singleton.sendImportUserEvent(isNewUser);
				DataMgr.Singleton.isFirstEnter=false;
			}
			// isNewUser is cleared after use, so a later player-info reply does not send the
			// create event again.
			if (isNewUser)
            {
                QuickSDKMgr.Singleton.sendCreateUserEvent(rev.userName, rev.curTime, rev.token);
                isNewUser = false;
            }

            loadMainCityModel();

            addSyncDataTimer();
            SettingCtr.Singleton.NoticeLangugaeTypeToServer();
            GuideCtr.Singleton.reqNewbieInfo();
        }
        else
        {
            GlobalED.dispatchEvent(101028, null);
            Logger.dbg("登录失败！");
        }
    }

    /// <summary>
    /// When checkMapRes returns false, the game is entered at once. Otherwise a loading screen is
    /// started with enterGame as its callback, and the map file list download is launched with
    /// OnDownMapFileList and onProgress.
    /// </summary>
    public void EnterReginMap()
    {
        if (!DownLoadMapRes.Singleton.checkMapRes())
        {
            enterGame();
            return;
        }
        // Reset so that OnDownMapFileList treats the first status of this download as a change,
        // even if an earlier attempt ended with the same status.
        fileListStatus = DLSubpackageStatus.empty;
        LoadCtr.Singleton.StartLoading(() => {
            enterGame();
        }, null, LoadingType.Async);
        LoadCtr.Singleton.SetViewTipTxt(BeanFactory.getLanguageContent(19801212), BeanFactory.getLanguageContent(19801204));
        DownLoadMapRes.Singleton.StarDownLoadMapResFileList(OnDownMapFileList, onProgress);
    }

    /// <summary>
    /// Reacts only to status changes. complete registers the downloaded file names as a subpackage
    /// and sets progress to 100, while fail closes all windows and logs out. Any other status is
    /// just recorded.
    /// </summary>
    public void OnDownMapFileList(DLSubpackageStatus status)
    {
        if (fileListStatus != status)
        {
            fileListStatus = status;
            if (fileListStatus == DLSubpackageStatus.complete)
            {
                AssetManager.refreshSubpackage(DownLoadMapRes.Singleton.downLoadFileNameList);
                LoadCtr.Singleton.UpdateProgress(100);
            }
            else if (fileListStatus == DLSubpackageStatus.fail)
            {
                Debug.LogError("下载地图资源失败，重回登录界面");
                
                UIMgr.Singleton.closeAllWindow();
                ConnectManager.Singleton.logout();
            }
        }
    }

    /// <summary>
    /// Caps progress at 99 percent; for example, 0.995 becomes 99. The bar reaches 100 only through
    /// the complete status in OnDownMapFileList.
    /// </summary>
    public void onProgress(float progress)
    {
        if (progress > 0.99)
        {
            progress = 0.99f;
        }
        LoadCtr.Singleton.UpdateProgress(progress * 100);
    }

    /// <summary>
    /// Loads the server's map configuration, then pushes the map scene, named by mapRes or worldmap
    /// when that is empty. In the scene callback it hides the worldmap object, replaces all scenes
    /// with RegionMapview and switches to the Main game state.
    /// </summary>
    public void enterGame()
    {
        ServerMapConfigData serData = ServerList.CurrentServer.map;
        RockMapConfigList.LoadConfigSync(serData.mapName);
        DebugEX.LogError("开始加载loading界面");
        GlobalED.Singleton.ED.dispatchEvent(101200, null);
        string worldMapStr = string.IsNullOrEmpty(serData.mapRes) ? "worldmap" : serData.mapRes;
        UIMgr.Singleton.PushScene(worldMapStr, () =>
        { 
                Scene curScene = SceneManager.GetSceneByName(worldMapStr);
                RegionMapviewCtr.Singleton.Model.um_mapTileGround = GameObject.Find("worldmap");
                RegionMapviewCtr.Singleton.Model.um_mapTileGround.SetActive(false);

                Scene mainScene = SceneManager.GetSceneByName("main");

                UIMgr.Singleton.ReplaceAllScene<RegionMapview>(isWaitSceneLoaded: true);

                Main.Singleton.changeState(Main.EnumGameState.Main);
        });
    
        
    }

    public void refreshServerTxt()
    {
        if(view != null && view.RootObject != null)
        {
            // ServerName is parsed as a language id; int.Parse throws if it is not numeric.
            view.ui_TextServer.text = BeanFactory.getLanguageContent(int.Parse(ServerList.CurrentServer.ServerName));
        }
    }
    #region prompt
    /// <summary>
    /// Types 1 to 3 add a notification in white, yellow or red, and type 4 rolls the text count
    /// times, at least once. Type 6 shows a single-button popup, and type 7 stops the connection
    /// and shows a popup that quits the game. Type 5 and unknown types do nothing.
    /// </summary>
    private void resPrompt(RMessage rMsg)
    {
        Message.ResPrompt rev = rMsg.deserialize<Message.ResPrompt>();

        int count = rev.count > 1 ? rev.count : 1;
        int langId;
        // Numeric content is treated as a language id, so "20001" is replaced by that entry's
        // text, while non-numeric text is shown as sent.
        string content = int.TryParse(rev.content, out langId) ? BeanFactory.getLanguageContent(langId) : rev.content;
        Color col = Color.white;
        switch (rev.type)
        {
            case 1:
                CommonCtr.Singleton.view.AddNotify(content, col);
                break;
            case 2:
                col = Color.yellow;
                CommonCtr.Singleton.view.AddNotify(content, col);
                break;
            case 3:
                col = Color.red;
                CommonCtr.Singleton.view.AddNotify(rev.content, col);
                break;
            case 4:
                for (int i = 0; i < count; i++)
                {
                    CommonCtr.Singleton.showRollNotifier(content);
                }
                break;
            case 5:
                break;
            case 6:
                CommonCtr.Singleton.ShowThirdView(BeanFactory.getLanguageContent(20001), content, PopupBtnType.DoubleBtn).
                                        setType(PopupBtnType.SingleBtn);
                break;
            case 7:
                ConnectManager.Singleton.stop();
                // Marked before the popup so that a later forced-quit message does not log out
                // underneath it.
                waitingQuitGame = true;
                if (GuideCtr.Singleton.isGuideOpen)
                {
                    CommonCtr.Singleton.closeGuideView();
                }
                
                // Both the popup button and its close handler call quitGame, so dismissing the
                // popup either way ends the game.
                CommonCtr.Singleton.ShowThirdView(BeanFactory.getLanguageContent(20001), content, PopupBtnType.DoubleBtn).
                                        setType(PopupBtnType.SingleBtn,null,quitGame).setCloseHandle(quitGame);
                break;
        }

    }
    private void quitGame()
    {
        
        ConnectManager.Singleton.quitGame();
    }

    #endregion

    /// <summary>
    /// Queues async loads for the '+'-separated assets in bean 182 plus the main city model,
    /// skipping any name already in the tile pool. It returns early when that bean is missing.
    /// </summary>
    public void loadMainCityModel()
    {
        Data.Beans.t_anythingBean bean = BeanFactory.getAnythingBean(182);
        if (bean == null)
        {
            return;
        }
        string[] assetStr = bean.text.split('+');
        List<string> assetList = new List<string>(assetStr);

        Message.City city = DataMgr.Singleton.getMainCity();

        // Without a main city the level stays 1, so the model key is 120001; a level 3 city gives
        // 120003.
        int level = 1;
        if (city != null)
        {
            level = city.level;
        }

        string model = RegionMapManager.Singleton.cityModels[120000 + level];
        assetList.add(model);

        foreach (string name in assetList)
        {
            string assetName = name;
            if(!RegionMapManager.Singleton.tileGameobjPool.contains(assetName))
                Res.Singleton.AsyncLoadModel(assetName);
        }
    }

    /// <summary>
    /// Stops any running sync timer before adding a new one, so only one reqSyncData timer is
    /// active.
    /// </summary>
    public void addSyncDataTimer()
    {
        if(timerId != 0)
        {
            TimeInfoMgr.Singleton.StopTimer(timerId);
        }
        timerId = TimeInfoMgr.Singleton.AddTimer(30, reqSyncData, -1);
    }

    public void reqSyncData()
    {
        Message.ReqSyncData req = new Message.ReqSyncData();
        this.sendMessage(req);
    }

    /// <summary>
    /// Resets timerId to zero so that a later addSyncDataTimer does not try to stop a timer that
    /// was already stopped.
    /// </summary>
    public void stopSyncDataTimer()
    {
        if(timerId != 0)
        {
            TimeInfoMgr.Singleton.StopTimer(timerId);
            timerId = 0;
        }
    }
    private void resForceQuitGame(RMessage msg)
    {
        // 被挤掉线, 退出  以前的提示已经显示了
		if (!LoginMainCtr.Singleton.waitingQuitGame)
		{
            ConnectManager.Singleton.logout();
		}
        
    }

    #region 排队
    /// <summary>
    /// The first reply, or any reply whose count still equals the starting count, dispatches event
    /// 101212 without an estimate. Later replies estimate the remaining wait from the rate at which
    /// people have left the queue so far.
    /// </summary>
    private void resQueue(RMessage msg)
    {
        Common_SecCtr.Singleton.hideLockSreen();
        Message.ResQueue rev = msg.deserialize<Message.ResQueue>();
        Model.waitNum = rev.waitNum;
        if (!Model.isInQueue || Model.firstQueueNum == Model.waitNum)
        {
            if (!Model.isInQueue)
            {
                Model.isInQueue = true;
                Model.firstQueueNum = rev.waitNum;
                Model.firstQueueTime = TimeUtils.currentMilliseconds();
            }
            GlobalED.dispatchEvent(101212, null);
            return;
        }

        long usedTime = TimeUtils.currentMilliseconds() - Model.firstQueueTime;
        // 已经过去的时间 除以 已经离开排队的人数 = 每人的时间   * 预估的人数 => 预估时间

        float avg = ((float)usedTime / (Model.firstQueueNum - rev.waitNum));
        float sec = avg * rev.waitNum;  

        GlobalED.dispatchEvent(101212, (int)sec);
    }

    public void reqCancelQueue()
    {
        Message.ReqCancelQueue req = new Message.ReqCancelQueue();
        this.sendMessage(req);
    }

    #endregion

    #region 断线重连
    /// <summary>
    /// Dispatches event 101211 every time, but sends the request only when a user with a positive
    /// id and a non-empty session token exists.
    /// </summary>
    public void reqReconnect()
    {
        GlobalED.dispatchEvent(101211, null);

        if(DataMgr.Singleton.user != null && DataMgr.Singleton.user.userId > 0 && !String.IsNullOrEmpty(DataMgr.Singleton.user.sessionToken))
        {
            Message.ReqReconnect req = new Message.ReqReconnect();
            req.roleId = DataMgr.Singleton.user.userId;
            req.token = DataMgr.Singleton.user.sessionToken;
            this.sendMessage(req);

            Debug.LogError("断线重连请求");
        }
    }

    /// <summary>
    /// A non-zero result logs out. Success refreshes server time and the session token, hides the
    /// lock screen and restores time scale only if paused in the Login state. It then runs the
    /// reconnect checks, clears chat, resets data and resumes the guide.
    /// </summary>
    private void resReconnect(RMessage rMsg)
    {
        Debug.LogError("断线重连返回");
        Message.ResReconnect rev = rMsg.deserialize<Message.ResReconnect>();
        if (rev.res != 0)
        {
            ConnectManager.Singleton.logout();
        }
        else
        {
            TimeUtils.setServerTime(rev.curTime);
            // The new token replaces the old one and is what the next reqReconnect sends.
            DataMgr.Singleton.user.sessionToken = rev.sessionToken;

            Common_SecCtr.Singleton.hideLockSreen();

            if (Time.timeScale == 0 && Main.Singleton.CurrentState == Main.EnumGameState.Login)
            {
                Time.timeScale = 1;
            }

            ReConnectUtils.checkReConnectNorMsg();
            ReConnectUtils.checkReConnectResult();

            DataMgr.Singleton.chatItemDataList = new List<Message.ChatItemData>();

            DataMgr.Singleton.ResetData();

            checkNewbie();
        }
    }

    /// <summary>
    /// Acts only while the guide is open. Step 48 resumes through the battle report controller,
    /// step 118 advances only when no march events are recorded, and any other step hides the guide
    /// mask.
    /// </summary>
    public void checkNewbie()
    {
        if(GuideCtr.Singleton.isGuideOpen)
        {
            if(GuideCtr.Singleton.curIndex == 48)
            {
                BattleReportCtr.Singleton.reconnectGoOnGuide();
            }
            else if(GuideCtr.Singleton.curIndex == 118)
            {
                if(DataMgr.Singleton.eventModel == null || DataMgr.Singleton.eventModel.marchEventDic == null || DataMgr.Singleton.eventModel.marchEventDic.Count <= 0)
                {
                    GuideCtr.Singleton.dispatchNextGuide("118");
                }
            }
            else
            {
                GuideCtr.Singleton.displayMask(false);
            }
        }
    }

    #endregion

    #region 网络检测

    public void checkNetWork()
    {
        Message.ReqCheckNetwork req = new Message.ReqCheckNetwork();
        this.sendMessage(req);
    }

    #endregion
    
}
