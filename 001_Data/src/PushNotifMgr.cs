
/// <summary>
/// 本地推送：启动时清除已发出的提醒
/// </summary>
public class PushNotifMgr
{
    public static void initPushNotif()
    {
        // Delegates the clearing of notifications to QuickSDKMgr.
        SingletonTemplate<QuickSDKMgr>.Singleton.clearNotification();
    }
}
