/*
 * Handles login and payment locally, without calling any external service. login initialises on
 * first use and creates a guest identity from the device's unique identifier plus a random session
 * id. Both values stay until logout or exitSDK clears them, and isLogin only checks that the uid
 * is set. getInventory reports every pay-table id to the store through a global event. pay passes
 * the order back to MallCtr without charging anything.
 */
using System;
using System.Collections.Generic;

/// <summary>
/// Facebook 登录/支付的管理: 本平台以游客身份登录, 支付不成交
/// </summary>
public class FaceBookSDKMgr : SingletonTemplate<FaceBookSDKMgr>
{
    bool inited;
    string uid = string.Empty;
    string sid = string.Empty;
    int serverId;
    long userId;
    int level;

    public void initSDK()
    {
        // Marks the manager as ready and announces this with global event 101214. login calls this
        // method itself when needed.
        inited = true;
        SingletonTemplate<GlobalED>.Singleton.ED.dispatchEvent(101214, null);
    }

    public void login()
    {
        if (!inited)
        {
            initSDK();
        }
        // The guest identity is created only when no uid is set, so repeated logins keep the same
        // uid and session id.
        if (string.IsNullOrEmpty(uid))
        {
            uid = "guest_" + SystemInfoUid();
            // Format "N" produces 32 hex digits without hyphens.
            sid = Guid.NewGuid().ToString("N");
        }
    }

    static string SystemInfoUid()
    {
        return UnityEngine.SystemInfo.deviceUniqueIdentifier;
    }

    public string getSid()
    {
        return sid;
    }

    public string getSDKuid()
    {
        return uid;
    }

    public bool isLogin()
    {
        return !string.IsNullOrEmpty(uid);
    }

    public void logout()
    {
        uid = string.Empty;
        sid = string.Empty;
    }

    public void setServerId(int serverId)
    {
        this.serverId = serverId;
    }

    public void setUserId(long userId)
    {
        this.userId = userId;
    }

    public void setLevel(int lv)
    {
        level = lv;
    }

    /// <summary>
    /// 商品列表: 商店上架支付表里的全部商品
    /// </summary>
    public void getInventory()
    {
        List<string> ids = new List<string>();
        foreach (Data.Beans.t_payBean bean in Data.Containers.GameDataManager.Instance.t_payContainer.getList())
        {
            // Ids are sent as strings, in the order of the container's list.
            ids.Add(bean.t_id.ToString());
        }
        GlobalED.dispatchEvent(EventId.UpdateGameStore, ids);
    }

    /// <summary>
    /// 支付: 不成交, 把订单的结果交回游戏, 由服务器向支付方核实
    /// </summary>
    public void pay(OrderInfo orderInfo)
    {
        UnityEngine.Debug.Log("pay not completed: " + orderInfo.goodsID);
        // Only the client order id is passed on; goodsID is only logged.
        SingletonEx<MallCtr>.Singleton.reqNoticeFaceBookPayResult(orderInfo.cpOrderID);
    }

    public void exitSDK()
    {
        logout();
        // Clearing inited means the next login initialises again and dispatches the ready event
        // again.
        inited = false;
    }

    public int getChannelType()
    {
        // Both methods return constants: channel type 0, and false for opening the user center.
        return 0;
    }

    public bool enterUserCenter()
    {
        return false;
    }
}
