/*
 * Implements IQuickSDK for this channel by forwarding login, logout, identity, server, level,
 * inventory, payment and exit calls to the FaceBookSDKMgr singleton. Mobile information is the
 * exception: it comes from QuickSDKMgr's local lookup. Notification, toolbar, push, storage and
 * event-tracking members have empty bodies or return fixed values such as empty strings, false,
 * "Windows" or CallFunRes.NotSupport. Callers fill an OrderInfo and pass it to doPay, which hands
 * that same object to FaceBookSDKMgr.pay.
 */
using Data.Beans;
using DG.Tweening;
using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Purchase description filled by the caller and handed to FaceBookSDKMgr.pay through doPay without
/// any change.
/// </summary>
public class OrderInfo
{
    public string goodsID;
    public string goodsName;
    public string goodsDesc;
    public string cpOrderID;
    public float price;
    public int count;
    public float amount;
    public string callbackUrl;
    public string extrasParams;
    public string quantifier;
}

public class QuickSDKFaceBook : IQuickSDK
{
    public void showSplash()
    {
    }

    /// <summary>
    /// The goName argument is ignored, so initialization here runs the same call as reInitSDK.
    /// </summary>
    public void initSDK(string goName)
    {
        FaceBookSDKMgr.Singleton.initSDK();
    }

    public void reInitSDK()
    {
        FaceBookSDKMgr.Singleton.initSDK();
    }

    public void doLogin()
    {
        FaceBookSDKMgr.Singleton.login();
    }

    public string getSid()
    {
        return FaceBookSDKMgr.Singleton.getSid();
    }

    public string getPushToken()
    {
        return string.Empty;
    }

    public string getSDKuid()
    {
        return FaceBookSDKMgr.Singleton.getSDKuid();
    }

    /// <summary>
    /// The purpose argument is not forwarded, so every logout purpose ends in the same
    /// FaceBookSDKMgr.logout call.
    /// </summary>
    public void doLogout(LogoutPurpose purpose = LogoutPurpose.Normal)
    {
        FaceBookSDKMgr.Singleton.logout();
    }

    public void setServerId(int serverId)
    {
        FaceBookSDKMgr.Singleton.setServerId(serverId);
    }

    public void setUserId(long userId)
    {
        FaceBookSDKMgr.Singleton.setUserId(userId);
    }

    public void setLevel(int lv)
    {
        FaceBookSDKMgr.Singleton.setLevel(lv);
    }

    public void getInventory()
    {
        FaceBookSDKMgr.Singleton.getInventory();
    }

    public void doPay(OrderInfo orderInfo)
    {
        FaceBookSDKMgr.Singleton.pay(orderInfo);
    }

    /// <summary>
    /// doQuit and onExit both end in exitSDK, so either entry point shuts the SDK down the same
    /// way.
    /// </summary>
    public void doQuit()
    {
        FaceBookSDKMgr.Singleton.exitSDK();
    }

    public int getChannelType()
    {
        return FaceBookSDKMgr.Singleton.getChannelType();
    }

    /// <summary>
    /// Returns the fixed text "Windows" whatever device the game is running on.
    /// </summary>
    public string getDeviceInfo()
    {
        return "Windows";
    }

    public void removeLogoView()
    {
    }

    /// <summary>
    /// Reads device info through QuickSDKMgr's local lookup rather than through FaceBookSDKMgr.
    /// </summary>
    public MobileInfo getMobileInfo()
    {
        return QuickSDKMgr.Singleton.getMobileInfoWithLocal();
    }

    public void onExit()
    {
        FaceBookSDKMgr.Singleton.exitSDK();
    }

    public void onPause()
    {
    }

    public bool isLogin()
    {
        return FaceBookSDKMgr.Singleton.isLogin();
    }

    public void addNotification(List<t_notifyBean> extraList)
    {
    }

    private void sendNotify(int hour, int min, int second, string title, string content, int id, bool isRepeat = true, int offsetDay = 0)
    {
    }

    public void NotificationMessage(string title, string message, System.DateTime newDate, bool isRepeatDay, int id = 0)
    {
    }

    public void sendWeekNotify(int hour, int min, int second, string title, string content, int id, int[] showDays)
    {
    }

    public void initSODownloadURL()
    {

    }

    public void cancelNotifications(List<int> idList)
    {

    }

    public void clearNotification()
    {
    }

    public void showToolbar(TOOLBAR_POS pos)
    {
    }

    public void hideToolbar()
    {
    }

    /// <summary>
    /// Fills the download dialog texts from language entries 20326 to 20329, then serializes them
    /// with JsonUtility.
    /// </summary>
    public void updateApplication(string url, string appVersion)
    {
        updateAppWihtJavaLanguage downloadAppInfo = new updateAppWihtJavaLanguage();
        downloadAppInfo.nullUrl = BeanFactory.getLanguageContent(20326);
        downloadAppInfo.checkNet = BeanFactory.getLanguageContent(20327);
        downloadAppInfo.reTry = BeanFactory.getLanguageContent(20328);
        downloadAppInfo.downLoading = BeanFactory.getLanguageContent(20329);
        string json = JsonUtility.ToJson(downloadAppInfo);
    }

    /// <summary>
    /// Maps the bool from FaceBookSDKMgr.enterUserCenter to Success or Failed.
    /// </summary>
    public CallFunRes enterUserCenter()
    {
        if (FaceBookSDKMgr.Singleton.enterUserCenter())
        {
            return CallFunRes.Success;
        }
        return CallFunRes.Failed;
    }

    /// <summary>
    /// Returns NotSupport rather than Failed, so callers can tell an absent feature apart from a
    /// failed attempt.
    /// </summary>
    public CallFunRes enterCustomerCenter()
    {
        return CallFunRes.NotSupport;
    }

    public CallFunRes enterBBS()
    {
        return CallFunRes.NotSupport;
    }

    public string getMainDataCode()
    {
        return string.Empty;
    }

    public void initPushNotif()
    {
    }

    public string getInternalStoragePath()
    {
        return string.Empty;
    }

    public bool getIsLowMemory()
    {
        return false;
    }

    public void takeSave()
    {
    }

    public void copyToClipBoard(string content)
    {
    }

    #region 打点日志需要的平台sdk调用接口

    /// <summary>
    /// Accepts the tracking data but sends nothing on this channel, as do the other event hooks in
    /// this region.
    /// </summary>
    public void sendImportUserEvent(bool isFirstEnter)
    {
    }

    /// <summary>
    /// 官方SDK 需要创建角色的角色信息打点
    /// </summary>
    public void sendCreateUserEvent(string nickname, long registerTime, int gameGold)
    {
    }

    /// <summary>
    /// 官方SDK 需要完成新手引导的打点
    /// </summary>
    public void sendGuideFinishEvent(long finishTime)
    {
    }

    /// <summary>
    /// 官方SDK 需要完成威望升级完成的打点
    /// </summary>
    public void sendPrestigeAchieveEvent(long achieveTime)
    {
    }

    public void sendLevelAchievedEvent(int lv)
    {
    }

    #endregion
}
