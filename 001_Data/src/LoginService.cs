/*
 * Builds and sends login, reconnect, queue-cancel, network-check and config-count requests, and
 * handles their replies. startLogin stores the user name that reqLogin later sends. reqLogin also
 * reads ServerList.CurrentServer, so a server must be chosen first. initService registers the
 * forced-quit handler, and the constructor re-runs it whenever event 101209 or 101210 is
 * dispatched. Queue replies turn the shrinking wait count into a time estimate, which is broadcast
 * as event 101212.
 */
using Message;
using UnityEngine;
using System.Security.Cryptography;
using UnityEngine.UI;

public class LoginService : BaseService<LoginService>
{
    private long mCurrentSelectCharacterId;
    public LoginService()
    {
        GlobalED.Singleton.ED.addListener(101209, new UnityEngine.Events.UnityAction<BaseEvent>(reInitService));
        GlobalED.Singleton.ED.addListener(101210, new UnityEngine.Events.UnityAction<BaseEvent>(reInitService));
    }

    public string UserName { get; set; }
    public string ActivationCode { get; set; }

    public int InQueueNum
    {
        get
        {
            return waitNum;
        }
    }

    void reInitService(BaseEvent evt)
    {
        initService();
    }
    
    public int getCurMainCityId()
    {
      return 1;
    }

    public bool isProfessionCreated(int profession)
    {
        return false;
    }

    public override void initService()
    {
        this.addMsgReceiver<ResForceQuitGame>(resForceQuitGame);
    }

    void resForceQuitGame(RMessage msg)
    {
        // A forced quit logs out only if CharacterService is not already waiting to quit.
        if (!CharacterService.Singleton.waitingQuitGame)
        {
            ConnectManager.Singleton.logout();
        }
    }

    /// <summary>
    /// Queue state: the first reported wait count and the time it arrived, kept as the baseline for
    /// the estimate.
    /// </summary>
    long firstQueueTime;
    long firstQueueNum;
    bool isInQueue;
    int waitNum;

    void resQueue(RMessage msg)
    {
        ConnectingService.hide();
        var res = msg.deserialize<ResQueue>();
        waitNum = res.waitNum;

        // With no progress since the first reply, the event carries null instead of an estimate.
        // This also keeps the divisor below from being zero.
        if (isInQueue == false || firstQueueNum == waitNum)
        {
            if (isInQueue == false)
            {
                isInQueue = true;
                firstQueueNum = res.waitNum;
                firstQueueTime = TimeUtils.currentMilliseconds();
            }
            GlobalED.Singleton.ED.dispatchEvent(101212, null);

        }
        else
        {
            // The estimate is in milliseconds. For example, 20000 ms after a first count of 100, a
            // count of 80 gives 20000/20 = 1000 ms per place, times 80 = 80000.
            long dTime = TimeUtils.currentMilliseconds() - firstQueueTime;
            float per = (float)dTime / (firstQueueNum - res.waitNum);
            float str = per * res.waitNum;
            GlobalED.Singleton.ED.dispatchEvent(101212, (int)(str));
        }
    }

    public void reqCancelQueue()
    {
        ReqCancelQueue req = new ReqCancelQueue();
        sendMessage(req);
    }

    public void reqLogin(string activationCode = null)
    {

        ReqLogin req = new ReqLogin();
        ActivationCode = activationCode;
        // sdk_type 1 sends the SDK user name and channel type. Any other type sends a fixed
        // LoginKey and PlatformId -1.
        if(AppConfigList.Current.sdk_type == 1)
        {
            req.SDKuid = this.UserName;
            req.LoginKey = this.UserName;
            if(Application.platform == RuntimePlatform.Android)
            {
                // On Android, the key is the user name, the main data code and the app version
                // joined by underscores; it is not hashed here.
                string md5str = UserName + "_" + SingletonTemplate<QuickSDKMgr>.Singleton.getMainDataCode() + "_" +  GameConfig.VersionConfig.AppVer;
                req.LoginKey = md5str;
            }
            Logger.err("Req Login UserName:" + this.UserName);
            req.ServerId = ServerList.CurrentServer.ServerId;
            req.PlatformId = SingletonTemplate<QuickSDKMgr>.Singleton.getChannelType();
            Logger.err("req.PlatformId: " + req.PlatformId);
            req.LoginTime = TimeUtils.currentMilliseconds();
            req.DeviceType = GameConfig.getDeviceType();
            req.ActiveCode = ActivationCode;
        }
        else
        {
            req.SDKuid = this.UserName;
            req.LoginKey = "12345678";
            req.ServerId = ServerList.CurrentServer.ServerId;
            req.PlatformId = -1;
            req.LoginTime = TimeUtils.currentMilliseconds();
            req.DeviceType = GameConfig.getDeviceType();
            req.ActiveCode = ActivationCode;
        }
        // Device details are added only when the SDK returns them.
        var info = SingletonTemplate<QuickSDKMgr>.Singleton.getMobileInfo();
        if (info != null)
        {
            Debug.LogWarning("发送设备信息到服务器 : " + info.ToString());
            req.MobileBrand = info.MobileBrand;
            req.MobileModel = info.MobileModel;
            req.IOS = info.OSVesion;
            req.ScreenH = (int)info.ScreenH;
            req.ScreenW = (int)info.ScreenW;
            req.UUID = info.UUID;
            req.CpuFrequency = info.CpuFrequency;
            req.CpuType = info.CpuType;
        }
        sendMessage(req);
    }

    void resLoginCallBack(RMessage msg)
    {

    }

	void resCharacterList(RMessage msg)
    {
        if (ConnectingService.isShowing)
            ConnectingService.hide();
    }

    public void startLogin(string name, string activationCode = null)
    {
        // Only the name is stored, and reqLogin later sends it as SDKuid.
        UserName = name;
    }

    

    public void reqReconnect(int isInBattle)
    {
        // Event 101211 is dispatched before the request goes out. The request carries the role id
        // and token held by CharacterService.
        GlobalED.Singleton.ED.dispatchEvent(101211, null);
        ReqReconnect req = new ReqReconnect();
        req.roleId = CharacterService.Singleton.mRoleId;
        req.token = CharacterService.Singleton.mToken;
        sendMessage(req);
    }

    void resReconnect(RMessage rMsg)
    {
        ResReconnect res = rMsg.deserialize<ResReconnect>();
        TimeUtils.setServerTime(res.curTime);
        CharacterService.Singleton.ServerInited = true;
        ConnectingService.hide();

        // Time scale is restored to 1 only if it was paused at 0 while the game is in its Main
        // state.
        if (Time.timeScale == 0 && Main.Singleton.getCurrentState() == Main.EnumGameState.Main)
        {
            Time.timeScale = 1;
        }
        
        ReConnectUtils.checkReConnectNorMsg();
        ReConnectUtils.checkReConnectResult();
    }



    public void checkNetWork()
    {
        var req = new ReqCheckNetwork();
        sendMessage(req);
    }

    public void reqConfigReloadCount()
    {
        var req = new ReqConfigReloadCount();
        sendMessage(req);
    }

    public int ResCount = 0;
    public void resConfigReloadCount(RMessage msg)
    {
        var res = msg.deserialize<ResConfigReloadCount>();
        ResCount = res.count;
        // GameConfig.ResCount takes the server count only when it is not yet positive, while
        // ResCount keeps the latest reply.
        if (GameConfig.ResCount <= 0)
        {
            GameConfig.ResCount = res.count;
        }
        else if (GameConfig.ResCount < res.count)
        {
        }

    }

   

}
