/*
 * Defines the contract a platform SDK wrapper fulfils: initialization given a game object name,
 * login and logout, payment, reporting server, user and level, local notifications, toolbar and
 * user-center or BBS entry, and analytics events. The interface holds no state of its own. The
 * using directives supply DateTime and List for the notification members.
 */
using System;
using System.Collections.Generic;

/// <summary>
/// SDK接口
/// </summary>
public interface IQuickSDK
{
    void initSDK(string goName);
    void copyToClipBoard(string content);
    void reInitSDK();
    void showSplash();
    void doLogin();
    string getSid();
    string getPushToken();
    /// <summary>
    /// Callers that omit the purpose get LogoutPurpose.Normal, and that default is compiled into
    /// each call made through this interface type.
    /// </summary>
    void doLogout(LogoutPurpose purpose = LogoutPurpose.Normal);
    void getInventory();
    void doPay(OrderInfo orderInfo);
    void setServerId(int serverId);
    void setUserId(long userId);
    void setLevel(int lv);
    void doQuit();
    int getChannelType();
    string getSDKuid();
    string getDeviceInfo();
    MobileInfo getMobileInfo();
    void removeLogoView();
    void onExit();
    void onPause();
    bool isLogin();
    void addNotification(List<Data.Beans.t_notifyBean> extraList);
    /// <summary>
    /// id defaults to 0 when omitted, so every call that skips it passes the same id.
    /// </summary>
    void NotificationMessage(string title, string message, DateTime newDate, bool isRepeatDay, int id = 0);
    void sendWeekNotify(int hour, int min, int second, string title, string content, int id, int[] showDays);
    void clearNotification();
    void cancelNotifications(List<int> idList);
    void showToolbar(TOOLBAR_POS pos);
    void hideToolbar();
    void updateApplication(string url, string appVersion);
    CallFunRes enterUserCenter();
    CallFunRes enterCustomerCenter();
    CallFunRes enterBBS();
    string getMainDataCode();
    string getInternalStoragePath();
    void takeSave();
    void initPushNotif();
    void sendImportUserEvent(bool isFirstEnter);
    void sendCreateUserEvent(string nickname, long registerTime, int gameGold);
    void sendGuideFinishEvent(long finishTime);
    void sendPrestigeAchieveEvent(long achieveTime);
    void sendLevelAchievedEvent(int lv);
}
