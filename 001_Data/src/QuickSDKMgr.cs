/*
 * Wraps an optional native SDK object behind one singleton. It forwards login, payment, device,
 * toolbar, analytics and local-notification calls to that object and supplies fallbacks when it is
 * absent. The native object is created only when init runs on Android, so elsewhere mQuickSDK
 * stays null and most methods do nothing or return fixed defaults such as -1, false, null or empty
 * text, while payment and inventory go to FaceBookSDKMgr instead. init must run first: it creates
 * the SDK, schedules logo removal and hooks the global event and repeating timer that cancel the
 * fixed notification ids. initNotification rebuilds the local notification schedule from DataMgr
 * state and notify beans, clearing earlier notifications first.
 */
using Data.Beans;
using Message;
using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// 单例模板化的QuickSDK管理类
/// </summary>
public class QuickSDKMgr : SingletonTemplate<QuickSDKMgr>, IQuickSDK
{
    /// <summary>
    /// Game object name that init hands to initSDK.
    /// </summary>
    public const string GoName = "GameManager";

    /*PUSH相关ID*/
    private const int fixed_id0 = 111000;

    private const int fixed_id1 = 111001;
    private const int fixed_id2 = 111002;  //因为每天制造订单之类的需求  需要获取到的推送ID 固定  才需要固定ID  

    /// <summary>
    /// Native SDK object, assigned only in init on Android; every null check in this class tests
    /// it.
    /// </summary>
    private IQuickSDK mQuickSDK;
    /// <summary>
    /// Filled by doPay, only when the native SDK exists, with cpOrderID as key and the amount
    /// converted to text as value.
    /// </summary>
    public Map<string, string> OrderRecord = new Map<string, string>();

    /// <summary>
    /// One-shot flag: when it is true, the next doLogin clears it and returns without calling the
    /// SDK.
    /// </summary>
    public bool IsChangeCount = false;       //是否切换账号的标识
    /// <summary>
    /// Read by init to choose between removing the logo at once and waiting for events 101214 or
    /// 101215.
    /// </summary>
    public bool IsSdkInited = false;         //SDK初始化成功标识
    /// <summary>
    /// Set to true by doLogin just before the SDK login call; nothing in this class clears it.
    /// </summary>
    public bool IsCallLogin = false;         //是否调用了SDK登录的标识
    /// <summary>
    /// Written by doLogout with the caller's purpose so that other code can read why the logout
    /// happened.
    /// </summary>
    public LogoutPurpose Purpose = LogoutPurpose.Normal; //关于退出原因的标记

    /// <summary>
    /// Cache for getMobileInfo; once it is non-null it is returned without asking the SDK again.
    /// </summary>
    private MobileInfo mMobileInfo = null;

    public QuickSDKMgr()
    {
    }

    /// <summary>
    /// Cleared by onSDKLogout before the connection is logged out.
    /// </summary>
    public bool IsLoginCmp = false;

    public bool GetUserInfoError = false;

    /// <summary>
    /// Order of steps: create the Android SDK object, call initSDK, schedule removeLogoView after 1
    /// second, then either remove the logo now or listen for init events 101214 and 101215. After
    /// that it hooks event 101222 and a repeating timer to intervalAddSpecailNotify, and finally
    /// clears pending notifications.
    /// </summary>
    public void init()
    {
        Debug.LogError("Game init");
        if (Application.platform == RuntimePlatform.Android)
        {
            // Only Android gets a native implementation; on any other platform mQuickSDK stays
            // null.
            mQuickSDK = new QuickSDKAndroid();
        }

        initSDK(QuickSDKMgr.GoName);
        Debug.LogError("QuickSDKMgr init  && IsSdkInited:" + IsSdkInited);

        // The delayed call removes the logo after one second even if no init event arrives; its id
        // is kept in removeId so onInitOver can tell whether a removal is pending.
        removeId = CoroutineManager.Singleton.delayedCall(1f, () =>
        {
            removeLogoView();
        });

        // If the SDK already counts as initialised the logo goes now; otherwise either of the two
        // init events runs onInitOver.
        if (IsSdkInited)
        {
            removeLogoView();
        }
        else
        {
            SingletonTemplate<GlobalED>.Singleton.ED.addListener(101214, onInitOver);
            SingletonTemplate<GlobalED>.Singleton.ED.addListener(101215, onInitOver);
        }

        // Event 101222 and the repeating timer share one handler, which on Android cancels the
        // three fixed ids.
        SingletonTemplate<GlobalED>.Singleton.ED.addListener(101222, intervalAddSpecailNotify);
        DoActionInterval doActionInterval = new DoActionInterval();
        doActionInterval.doAction(300, intervalAddSpecailNotify);// 每300秒刷新一次通知

        // Clears notifications already scheduled with the SDK; this does nothing when there is no
        // SDK.
        clearNotification();
    }

    /// <summary>
    /// Id returned by delayedCall in init; -1 means there is no pending logo removal for onInitOver
    /// to act on.
    /// </summary>
    private long removeId = -1L;

    /// <summary>
    /// Set to true at the start of initNotification.
    /// </summary>
    public bool IsNotifyInit = false;

    /// <summary>
    /// Handler for both init events 101214 and 101215. It removes the logo only while removeId is
    /// positive, then sets removeId to -1 so a second event does nothing.
    /// </summary>
    private void onInitOver(BaseEvent evt)
    {
        if (removeId > 0)
        {
            removeLogoView();
        }

        removeId = -1;
    }

    /// <summary>
    /// Forwards goName to the native SDK; without the SDK nothing happens.
    /// </summary>
    public void initSDK(string goName)
    {
        Debug.LogError("initSDK:" + goName);
        if (mQuickSDK != null)
        {
            //PC平台这里不会做任何操作           
            mQuickSDK.initSDK(goName);
        }
    }

    public void reInitSDK()
    {
        if (mQuickSDK != null)
        {
            mQuickSDK.reInitSDK();
        }
    }

    /// <summary>
    /// 展示闪屏
    /// </summary>
    public void showSplash()
    {
        if (mQuickSDK != null)
        {
            //PC平台这里不会调用任何代码
            mQuickSDK.showSplash();
        }
    }

    /// <summary>
    /// Skips the SDK login exactly once after IsChangeCount is set, resetting the flag so that the
    /// following call logs in normally.
    /// </summary>
    public void doLogin()
    {
        Debug.LogError("SDK Loging....");
        if (IsChangeCount)
        {
            IsChangeCount = false;
            return;
        }
        if (mQuickSDK != null)
        {
            // Marks that an SDK login was requested before making the SDK call.
            IsCallLogin = true;
            mQuickSDK.doLogin();
        }
    }

    /// <summary>
    /// Stores the caller's purpose in Purpose only when the SDK exists; the SDK call itself is
    /// passed LogoutPurpose.Normal.
    /// </summary>
    public void doLogout(LogoutPurpose purpose = LogoutPurpose.Normal)
    {
        Debug.LogError(" SDK logout with " + purpose);
        if (mQuickSDK != null)
        {
            Purpose = purpose;
            mQuickSDK.doLogout(LogoutPurpose.Normal);
        }
    }

    /// <summary>
    /// 登录SDK之后设置对应服务器ID
    /// </summary>
    /// <param name="serverId"></param>
    public void setServerId(int serverId)
    {
        if (mQuickSDK != null)
        {
            mQuickSDK.setServerId(serverId);
        }
    }

    public void setUserId(long userId)
    {
        if (mQuickSDK != null)
        {
            mQuickSDK.setUserId(userId);
        }
    }

    public void setLevel(int lv)
    {
        if (mQuickSDK != null)
        {
            mQuickSDK.setLevel(lv);
        }
    }

    /// <summary>
    /// Without the native SDK, inventory is requested from FaceBookSDKMgr instead.
    /// </summary>
    public void getInventory()
    {
        if (mQuickSDK != null)
        {
            mQuickSDK.getInventory();
        }
        else
        {
            FaceBookSDKMgr.Singleton.getInventory();
        }
    }

    public void doQuit()
    {
        if (mQuickSDK != null)
        {
            //PC平台这里不会做任何操作
            mQuickSDK.doQuit();
        }
    }

    /// <summary>
    /// Logs and returns the SDK value; returns -1 when there is no native SDK.
    /// </summary>
    public int getChannelType()
    {
        if (mQuickSDK != null)
        {
            //PC平台这里只会固定返回指定的渠道ID
            int channelYype = mQuickSDK.getChannelType();
            Logger.err("getChannelType:" + channelYype);
            return channelYype;
        }
        else
        {
            return -1;
        }
    }

    /// <summary>
    /// 仅用于获取设备指纹信息
    /// </summary>
    /// <returns></returns>
    public string getDeviceInfo()
    {
        if (mQuickSDK != null)
        {
            //PC平台这里会返回对应的信息
            return mQuickSDK.getDeviceInfo();
        }
        else
        {
            return "Unkown";
        }
    }

    /// <summary>
    /// With the native SDK, the order is recorded in OrderRecord before the SDK payment call.
    /// Without it, the payment goes through FaceBookSDKMgr and nothing is recorded.
    /// </summary>
    public void doPay(OrderInfo orderInfo)
    {
        if (mQuickSDK != null)
        {
            OrderRecord.add(orderInfo.cpOrderID, orderInfo.amount.ToString());
            //PC平台这里虽然会记录对应的订单记录  但是不会调用任何弹窗完成
            mQuickSDK.doPay(orderInfo);
        }
        else
        {
            FaceBookSDKMgr.Singleton.pay(orderInfo);
        }
    }

    public void removeLogoView()
    {
        if (mQuickSDK != null)
        {
            mQuickSDK.removeLogoView();
        }
    }

    public void onExit()
    {
        if (mQuickSDK != null)
        {
            mQuickSDK.onExit();
        }
    }

    /// <summary>
    /// Cached lookup: the native SDK is asked when present; otherwise, on any platform except
    /// iPhone, the info is built from Unity SystemInfo. On iPhone without the SDK it returns null
    /// and caches nothing, so each later call repeats the checks.
    /// </summary>
    public MobileInfo getMobileInfo()
    {
        if (mMobileInfo != null)
        {
            return mMobileInfo;
        }

        if (mQuickSDK != null)
        {
            mMobileInfo = mQuickSDK.getMobileInfo();
            return mMobileInfo;
        }
        else if (Application.platform != RuntimePlatform.IPhonePlayer)
        {
            mMobileInfo = getMobileInfoWithLocal();
            return mMobileInfo;
        }

        return null;
    }

    /// <summary>
    /// Builds device info from Unity SystemInfo; MobileBrand and MobileModel both take deviceModel,
    /// so the two are equal.
    /// </summary>
    public MobileInfo getMobileInfoWithLocal()
    {
        MobileInfo info = new MobileInfo();
        info.MobileBrand = SystemInfo.deviceModel;
        info.MobileModel = SystemInfo.deviceModel;
        info.OSVesion = SystemInfo.operatingSystem;
        info.UUID = SystemInfo.deviceUniqueIdentifier;
        return info;
    }

    /// <summary>
    /// 执行SDK登出后的内容
    /// </summary>
    public void onSDKLogout()
    {
        // Clears the login-complete flag before asking ConnectManager to log out.
        IsLoginCmp = false;
        SingletonTemplate<ConnectManager>.Singleton.logout();
    }

    /// <summary>
    /// 输出游戏内角色信息
    /// </summary>
    /// <param name="isNew"></param>
    public void setGameRoleInfo(bool isNew)
    {
        // Fills a GameRoleInfo from the current server and CharacterService; numeric values become
        // strings by appending string.Empty.
        GameRoleInfo role = new GameRoleInfo();
        role.serverID = ServerList.CurrentServer.ServerId + string.Empty;
        role.serverName = ServerList.CurrentServer.ServerName;
        role.gameRoleName = SingletonTemplate<CharacterService>.Singleton.mName;
        role.gameRoleID = SingletonTemplate<CharacterService>.Singleton.mRoleId + string.Empty;
        role.gameUserLevel = SingletonTemplate<CharacterService>.Singleton.Level + string.Empty;
        role.gameRoleBalance = SingletonTemplate<CharacterService>.Singleton.mDiamond + string.Empty;
        // partyName always gets the fixed text "无".
        role.partyName = "无";
    }

    public void onPause()
    {
        if (mQuickSDK != null)
        {
            mQuickSDK.onPause();
        }
    }

    /// <summary>
    /// Returns the literal text "null.." when there is no SDK.
    /// </summary>
    public string getSid()
    {
        if (mQuickSDK != null)
        {
            return mQuickSDK.getSid();
        }
        else
        {
            return "null..";
        }
    }

    /// <summary>
    /// Logs the token before returning it; returns the text "null" when there is no SDK.
    /// </summary>
    public string getPushToken()
    {
        if (mQuickSDK != null)
        {
            var result = mQuickSDK.getPushToken();
            Debug.LogError("deviceToken:" + result);
            return result;
        }
        else
        {
            return "null";
        }
    }

    /// <summary>
    /// SDK登录成功返回给游戏方的用户ID信息
    /// </summary>
    /// <returns></returns>
    public string getSDKuid()
    {
        if (mQuickSDK != null)
        {
            return mQuickSDK.getSDKuid();
        }
        else
        {
            // Unlike the text fallbacks of getSid and getPushToken, this returns a real null, so
            // callers must check for it.
            return null;
        }
    }

    /// <summary>
    /// Returns false whenever the native SDK is absent.
    /// </summary>
    public bool isLogin()
    {
        if (mQuickSDK != null)
        {
            return mQuickSDK.isLogin();
        }
        else
        {
            return false;
        }
    }

    /// <summary>
    /// 初始化通知推送列表，先清除列表，containSpecail为true包含添加必有的推送通知
    /// </summary>
    /// <param name="containSpecail"></param>
    public void initNotification(bool containSpecail = false)
    {
        // Rebuild order: set IsNotifyInit, clear all notifications, schedule one group for each
        // enabled type in pushNotifDic, then add the three reminders 1010, 1011 and 1012.
        IsNotifyInit = true;
        clearNotification();
        // Each key is a notify type, scheduled only when its entry has isOpen == 1. A continue
        // inside a type block only moves on to the next key, because each key matches at most one
        // block.
        foreach (var key in SingletonEx<DataMgr>.Singleton.pushNotifDic.Keys)
        {
            int notifyType = key;

            // Type 6 passes whichever of beans 2001 to 2004 exist to addNotification as one list;
            // if none exist, that call is skipped.
            if (notifyType == 6 && SingletonEx<DataMgr>.Singleton.pushNotifDic[6].isOpen == 1)
            {
                //这样做是为了确保  免费次数大于0  才推送通知
                List<t_notifyBean> extraList = new List<t_notifyBean>();
                extraList.Clear();

                var extraData_11 = BeanFactory.getNotifyBean(2001);
                if (extraData_11 != null)
                {
                    extraList.add(extraData_11);
                }
                var extraData_12 = BeanFactory.getNotifyBean(2002);
                if (extraData_12 != null)
                {
                    extraList.add(extraData_12);
                }
                var extraData_13 = BeanFactory.getNotifyBean(2003);
                if (extraData_13 != null)
                {
                    extraList.add(extraData_13);
                }
                var extraData_14 = BeanFactory.getNotifyBean(2004);
                if (extraData_14 != null)
                {
                    extraList.add(extraData_14);
                }
                if (extraList.Count > 0)
                {
                    addNotification(extraList);
                }
            }

            // Type 7 schedules one notification for each city build event and for each map build
            // or upgrade event. All use bean 2005, formatted with the next level (level + 1) and
            // the building name.
            if (notifyType == 7 && SingletonEx<DataMgr>.Singleton.pushNotifDic[7].isOpen == 1)
            {
                // Without the event model or its city build dictionary, type 7 schedules nothing.
                if (SingletonEx<DataMgr>.Singleton.eventModel == null ||
                SingletonEx<DataMgr>.Singleton.eventModel.cityBuildEventDic == null)
                {
                    continue;
                }
                var cityEvtDictionary = SingletonEx<DataMgr>.Singleton.eventModel.cityBuildEventDic.Values;
                foreach (var item in cityEvtDictionary)
                {
                    // Remaining time in milliseconds. The later division by 1000 truncates, so
                    // 90,700 ms becomes 90 seconds after DateTime.Now; a negative remainder gives
                    // a time already past.
                    long notifyTime = item.endTime - TimeUtils.currentMilliseconds(false);
                    var buildInfoBean = BeanFactory.getBuildingInfoBean(item.curCityBuildCId);
                    if (buildInfoBean == null)
                    {
                        // Events whose building bean is missing are skipped.
                        continue;
                    }
                    var commonNotifyBean = BeanFactory.getNotifyBean(2005);
                    // Non-Android calls use the default id 0; Android passes the event uId cast to
                    // int, giving each event its own id.
                    if (Application.platform != RuntimePlatform.Android)
                    {
                        NotificationMessage(commonNotifyBean.t_title_desc,
                        string.Format(commonNotifyBean.t_content, buildInfoBean.level + 1, buildInfoBean.name),
                        DateTime.Now.AddSeconds(notifyTime / 1000), false);
                    }
                    else
                    {
                        NotificationMessage(commonNotifyBean.t_title_desc,
                        string.Format(commonNotifyBean.t_content, buildInfoBean.level + 1, buildInfoBean.name),
                        DateTime.Now.AddSeconds(notifyTime / 1000), false, (int)item.uId);
                    }
                }

                var mapEvtDictionary = SingletonEx<DataMgr>.Singleton.eventModel.mapBuildEventDic.Values;
                foreach (var item in mapEvtDictionary)
                {
                    // Only build and upgrade map events are notified; their name and level come
                    // from the land name bean for elementType.
                    if (item.type == MapBuildEvtType.build || item.type == MapBuildEvtType.upgrade)
                    {
                        long notifyTime = item.endTime - TimeUtils.currentMilliseconds(false);
                        var buildInfoBean = BeanFactory.getLandNameBeanById(item.elementType);
                        if (buildInfoBean == null)
                        {
                            continue;
                        }
                        var commonNotifyBean = BeanFactory.getNotifyBean(2005);
                        if (Application.platform != RuntimePlatform.Android)
                        {
                            NotificationMessage(commonNotifyBean.t_title_desc,
                            string.Format(commonNotifyBean.t_content, buildInfoBean.level + 1, buildInfoBean.name),
                            DateTime.Now.AddSeconds(notifyTime / 1000), false);
                        }
                        else
                        {
                            NotificationMessage(commonNotifyBean.t_title_desc,
                            string.Format(commonNotifyBean.t_content, buildInfoBean.level + 1, buildInfoBean.name),
                            DateTime.Now.AddSeconds(notifyTime / 1000), false, (int)item.uId);
                        }
                    }
                }
            }

            //赋税
            if (notifyType == 9 && SingletonEx<DataMgr>.Singleton.pushNotifDic[9].isOpen == 1)
            {
                // The tax reminder (type 9) needs taxViewInfo; without it this key is skipped.
                if (SingletonEx<DataMgr>.Singleton.taxViewInfo == null)
                {
                    continue;
                }
                var taxInfoList = SingletonEx<DataMgr>.Singleton.taxViewInfo;
                // Only 1 or 2 entries in taxInfoList qualify; 0 entries, or 3 and more, schedule
                // nothing.
                if (taxInfoList.taxInfoList.Count > 0 && taxInfoList.taxInfoList.Count < 3)
                {
                    // Time elapsed since the last tax, in milliseconds, compared against the
                    // 7,200,000 ms cooldown.
                    long cd = TimeUtils.currentMilliseconds(false) - taxInfoList.LastTaxTime;
                    if (cd < 7200000)//赋税冷却时间 2小时
                    {
                        // Seconds until the cooldown ends. Example: a last tax 30 minutes ago
                        // gives cd = 1,800,000, so (7,200,000 - 1,800,000) / 1000 = 5,400 seconds.
                        long notifyTime = (7200000 - TimeUtils.currentMilliseconds(false) + taxInfoList.LastTaxTime) / 1000;
                        var commonNotifyBean = BeanFactory.getNotifyBean(2006);
                        if (Application.platform != RuntimePlatform.Android)
                        {
                            NotificationMessage(commonNotifyBean.t_title_desc, commonNotifyBean.t_content,
                     DateTime.Now.AddSeconds(notifyTime), false);
                        }
                        else
                        {
                            // On Android the tax reminder uses the fixed id 2006 rather than an
                            // event id.
                            NotificationMessage(commonNotifyBean.t_title_desc, commonNotifyBean.t_content,
                     DateTime.Now.AddSeconds(notifyTime), false, 2006);
                        }
                    }
                }
            }

            //军令
            if (notifyType == 10 && SingletonEx<DataMgr>.Singleton.pushNotifDic[10].isOpen == 1)
            {
                // Type 10 notifies only marches of the current user whose type is one of the four
                // listed, using bean 2007 and, on Android, the event uId as the id.
                if (SingletonEx<DataMgr>.Singleton.eventModel == null ||
              SingletonEx<DataMgr>.Singleton.eventModel.marchEventDic == null)
                {
                    continue;
                }
                var cityEvtDictionary = SingletonEx<DataMgr>.Singleton.eventModel.marchEventDic.Values;
                foreach (var item in cityEvtDictionary)
                {
                    if (item.evtSD.userId == SingletonEx<DataMgr>.Singleton.user.userId)
                    {
                        if (item.evtSD.type == MarchEvtType.evtDispatch          //派兵
                             || item.evtSD.type == MarchEvtType.evtTunTian       //屯田
                             || item.evtSD.type == MarchEvtType.evtTraining      //编练
                             || item.evtSD.type == MarchEvtType.evtQuartere)     //驻军
                        {
                            if (item.evtSD.userId == SingletonEx<DataMgr>.Singleton.user.userId)
                            {
                                // Same millisecond-to-second truncation as for build events.
                                long notifyTime = item.evtSD.endTime - TimeUtils.currentMilliseconds(false);
                                var commonNotifyBean = BeanFactory.getNotifyBean(2007);
                                if (Application.platform != RuntimePlatform.Android)
                                {
                                    NotificationMessage(commonNotifyBean.t_title_desc, commonNotifyBean.t_content,
                             DateTime.Now.AddSeconds(notifyTime / 1000), false);
                                }
                                else
                                {
                                    NotificationMessage(commonNotifyBean.t_title_desc, commonNotifyBean.t_content,
                             DateTime.Now.AddSeconds(notifyTime / 1000), false, (int)item.evtSD.uId);
                                }
                            }
                        }
                    }
                }
            }

            //募兵
            if (notifyType == 11 && SingletonEx<DataMgr>.Singleton.pushNotifDic[11].isOpen == 1)
            {
                // The recruit reminder (type 11) needs recruitHeroInfoModel and its infoDic.
                if (SingletonEx<DataMgr>.Singleton.recruitHeroInfoModel == null ||
                SingletonEx<DataMgr>.Singleton.recruitHeroInfoModel.infoDic == null)
                {
                    continue;
                }
                var cityEvtDictionary = SingletonEx<DataMgr>.Singleton.recruitHeroInfoModel.infoDic.Values;
                foreach (var item in cityEvtDictionary)
                {
                    // Entries whose recruit bean is missing or not of type 1 are passed over.
                    var recruitBean = BeanFactory.getRecruitBeanById(item.bagCId);
                    var flag = false;
                    if (recruitBean != null && recruitBean.type == 1)
                    {
                        if (!flag) flag = true;
                        else
                        {
                            continue;
                        }
                        // The result of getRemainTime is used directly as seconds; nothing is
                        // scheduled when it is zero or less.
                        var remainTime = (int)ToolsEx.getRemainTime(item.endTime);
                        if (remainTime > 0)
                        {
                            var commonNotifyBean = BeanFactory.getNotifyBean(2008);
                            if (Application.platform != RuntimePlatform.Android)
                            {
                                NotificationMessage(commonNotifyBean.t_title_desc, commonNotifyBean.t_content,
                             DateTime.Now.AddSeconds(remainTime), false);
                            }
                            else
                            {
                                NotificationMessage(commonNotifyBean.t_title_desc, commonNotifyBean.t_content,
                             DateTime.Now.AddSeconds(remainTime), false, 2008);
                            }
                        }
                        // The loop stops at the first entry with a type 1 bean, so at most one
                        // recruit notification is scheduled, with the fixed id 2008 on Android.
                        break;
                    }
                }
            }

            //练兵
            if (notifyType == 12 && SingletonEx<DataMgr>.Singleton.pushNotifDic[12].isOpen == 1)
            {
                // Type 12 schedules one notification for each soldier event, using bean 2009 and,
                // on Android, the event uId as the id.
                if (SingletonEx<DataMgr>.Singleton.eventModel == null
                    || SingletonEx<DataMgr>.Singleton.eventModel.SoldierEventDic == null)
                {
                    continue;
                }
                var soldierEvtDictionary = SingletonEx<DataMgr>.Singleton.eventModel.SoldierEventDic.Values;
                foreach (var item in soldierEvtDictionary)
                {
                    long notifyTime = item.endTime - TimeUtils.currentMilliseconds(false);
                    var commonNotifyBean = BeanFactory.getNotifyBean(2009);
                    if (Application.platform != RuntimePlatform.Android)
                    {
                        NotificationMessage(commonNotifyBean.t_title_desc, commonNotifyBean.t_content,
                     DateTime.Now.AddSeconds(notifyTime / 1000), false);
                    }
                    else
                    {
                        NotificationMessage(commonNotifyBean.t_title_desc, commonNotifyBean.t_content,
                     DateTime.Now.AddSeconds(notifyTime / 1000), false, (int)item.uId);
                    }
                }
            }

            //寻访
            if (notifyType == 13 && SingletonEx<DataMgr>.Singleton.pushNotifDic[13].isOpen == 1)
            {
                // Type 13 schedules one notification for each draft event, using bean 2010 with
                // the content formatted with the shown hero's name.
                if (SingletonEx<DataMgr>.Singleton.eventModel == null
                    || SingletonEx<DataMgr>.Singleton.eventModel.draftEventDic == null)
                {
                    continue;
                }
                var draftEventListDic = SingletonEx<DataMgr>.Singleton.eventModel.draftEventDic.Values;
                foreach (var item in draftEventListDic)
                {
                    long notifyTime = item.endTime - TimeUtils.currentMilliseconds(false);
                    var commonNotifyBean = BeanFactory.getNotifyBean(2010);
                    // A TroopItem is built from the event's troopId to read showHeroData; events
                    // without hero data are skipped.
                    TroopItem troopItem = new TroopItem();
                    troopItem.init(item.troopId);
                    var HeroData = troopItem.showHeroData;
                    if (HeroData != null)
                    {
                        if (Application.platform != RuntimePlatform.Android)
                        {
                            NotificationMessage(commonNotifyBean.t_title_desc, string.Format(commonNotifyBean.t_content, HeroData.heroConfig.name),
                         DateTime.Now.AddSeconds(notifyTime / 1000), false);
                        }
                        else
                        {
                            NotificationMessage(commonNotifyBean.t_title_desc, string.Format(commonNotifyBean.t_content, HeroData.heroConfig.name),
                         DateTime.Now.AddSeconds(notifyTime / 1000), false, (int)item.uId);
                        }
                    }
                }
            }

            //双旦有礼
            if (notifyType == 15 && SingletonEx<DataMgr>.Singleton.pushNotifDic[15].isOpen == 1)
            {
                // Type 15 sends a weekly notification from bean 2012, only when that bean exists.
                var commonNotifyBean = BeanFactory.getNotifyBean(2012);
                if (commonNotifyBean != null)
                {
                    // Days are separated by '+' and the time by '_'. The time must give at least
                    // three numbers, read as hour, minute and second; for example "20_30_0" gives
                    // 20:30:00.
                    var weekDays = ToolsEx.splitStringToIntArray(commonNotifyBean.t_day_of_week, '+');
                    var times = ToolsEx.splitStringToIntArray(commonNotifyBean.t_notify_time, '_');
                    // The bean's t_id becomes the notification id.
                    sendWeekNotify(times[0], times[1], times[2], commonNotifyBean.t_title_desc, commonNotifyBean.t_content, commonNotifyBean.t_id, weekDays);
                }
            }
        }

        // These three reminders are scheduled on every call, whatever pushNotifDic holds. They
        // fire at 1, 3 and 7 days from now (86,400, 259,200 and 604,800 seconds), use ids equal to
        // their bean ids, and take their title from language entry 19805000.
        var extraData = BeanFactory.getNotifyBean(1010);
        if (extraData != null)
        {
            NotificationMessage(BeanFactory.getLanguageContent(19805000), extraData.t_content,
                System.DateTime.Now.AddSeconds(24 * 3600), false, 1010);
        }

        var extraData1 = BeanFactory.getNotifyBean(1011);
        if (extraData1 != null)
        {
            NotificationMessage(BeanFactory.getLanguageContent(19805000), extraData1.t_content,
                System.DateTime.Now.AddSeconds(24 * 3600 * 3), false, 1011);
        }

        var extraData2 = BeanFactory.getNotifyBean(1012);
        if (extraData2 != null)
        {
            NotificationMessage(BeanFactory.getLanguageContent(19805000), extraData2.t_content,
                System.DateTime.Now.AddSeconds(24 * 3600 * 7), false, 1012);
        }
    }

    // title 通知标题
    // message 通知内容
    // newDate  通知时间
    // isRepeatDay  是否每天重复
    public void NotificationMessage(string title, string message, DateTime newDate, bool isRepeatDay, int id = 0)
    {
        // Forwards to the SDK; id is 0 when the caller gives none.
        if (mQuickSDK != null)
        {
            mQuickSDK.NotificationMessage(title, message, newDate, isRepeatDay, id);
        }
    }

    /// <summary>
    /// Forwards a weekly notification: hour, min and second give the time of day, and showDays
    /// gives the days.
    /// </summary>
    public void sendWeekNotify(int hour, int min, int second, string title, string content, int id, int[] showDays)
    {
        if (mQuickSDK != null)
        {
            mQuickSDK.sendWeekNotify(hour, min, second, title, content, id, showDays);
        }
    }

    // 每300秒定时刷新
    private void intervalAddSpecailNotify(object obj)
    {
        // Only on Android: cancels the fixed ids 111000, 111001 and 111002 through
        // cancelSpecailNotifications.
        if (Application.platform == RuntimePlatform.Android)
        {
            cancelSpecailNotifications();
        }
    }

    // 清掉必有推送
    public void cancelSpecailNotifications()
    {
        // Collects the three fixed ids; cancelNotifications ignores the list on any platform other
        // than Android.
        List<int> notifyList = new List<int>();
        notifyList.Add(fixed_id0);
        notifyList.Add(fixed_id1);
        notifyList.Add(fixed_id2);
        cancelNotifications(notifyList);
    }

    // extraList 必有的推送列表
    public void addNotification(List<t_notifyBean> extraList)
    {
        // Hands the whole list to the SDK; the type 6 branch of initNotification uses it.
        if (mQuickSDK != null)
        {
            mQuickSDK.addNotification(extraList);
        }
    }

    public void cancelNotifications(List<int> idList)
    {
        // On any platform other than Android nothing is cancelled, even when an SDK object is
        // present.
        if (Application.platform == RuntimePlatform.Android)
        {
            if (mQuickSDK != null)
            {
                mQuickSDK.cancelNotifications(idList);
            }
        }
    }

    public void clearNotification()
    {
        // Called at the end of init and at the start of initNotification, before the schedule is
        // rebuilt.
        if (mQuickSDK != null)
        {
            mQuickSDK.clearNotification();
        }
    }


    public void initSODownloadURL()
    {
        // The cast holds because init assigns mQuickSDK only a QuickSDKAndroid, and only on
        // Android.
        if (mQuickSDK != null && Application.platform == RuntimePlatform.Android)
        {
            (mQuickSDK as QuickSDKAndroid).initSODownloadURL();
        }
    }

    /// <summary>
    /// 判断设备是否为低端机
    /// </summary>
    /// <returns></returns>
    public bool isLowMemory()
    {
        // Android asks the SDK. In every other case, under 1000 MB of system memory counts as low:
        // 768 gives true, 2048 gives false.
        if (mQuickSDK != null && Application.platform == RuntimePlatform.Android)
        {
            return (mQuickSDK as QuickSDKAndroid).getIsLowMemory();
        }
        else
        {
            if (SystemInfo.systemMemorySize < 1000)
            {
                return true;
            }
            return false;
        }
    }

    public void showToolbar(TOOLBAR_POS pos)
    {
        if (mQuickSDK != null)
        {
            mQuickSDK.showToolbar(pos);
        }
    }

    public void hideToolbar()
    {
        if (mQuickSDK != null)
        {
            mQuickSDK.hideToolbar();
        }
    }

    public void updateApplication(string url, string appVersion)
    {
        if (mQuickSDK != null)
        {
            mQuickSDK.updateApplication(url, appVersion);
        }
    }

    /// <summary>
    /// Maps the SDK channel type to a splash mode; unlisted channels, and a missing SDK, give
    /// NoNeed.
    /// </summary>
    public SplashType isNeedSplash()
    {
        if (mQuickSDK != null)
        {
            //这里是固定通过渠道号尽心判断
            int channelYype = mQuickSDK.getChannelType();
            Logger.err("渠道ID为：" + channelYype);
            switch (channelYype)
            {
                case 14:
                case 42:
                case 6:
                    return SplashType.SDKBuildIn_First; //这些渠道需要先播放视频，然后出现第三方启动页

                case 38:
                case 39:
                case 9:
                    return SplashType.SDKBuildIn; //视频播放和闪屏内置于SDK中，这些渠道不需要显示启动页

                case 35:
                case 33:
                    return SplashType.Need; //这些渠道需要加载图片，但是不需要播放视频

                default:
                    return SplashType.NoNeed;
            }
        }
        return SplashType.NoNeed;
    }

    /// <summary>
    /// Returns the SDK result, or NotSupport when there is no native SDK.
    /// </summary>
    public CallFunRes enterUserCenter()
    {
        if (mQuickSDK != null)
        {
            return mQuickSDK.enterUserCenter();
        }
        return CallFunRes.NotSupport;
    }

    /// <summary>
    /// Returns the result of the SDK's enterUserCenter call, or NotSupport when there is no SDK.
    /// </summary>
    public CallFunRes enterCustomerCenter()
    {
        if (mQuickSDK != null)
        {
            return mQuickSDK.enterUserCenter();
        }
        return CallFunRes.NotSupport;
    }

    public CallFunRes enterBBS()
    {
        if (mQuickSDK != null)
        {
            return mQuickSDK.enterBBS();
        }
        return CallFunRes.NotSupport;
    }

    /// <summary>
    /// Returns string.Empty when there is no SDK.
    /// </summary>
    public string getMainDataCode()
    {
        if (mQuickSDK != null)
        {
            return mQuickSDK.getMainDataCode();
        }
        return string.Empty;
    }

    /// <summary>
    /// Returns string.Empty when there is no SDK.
    /// </summary>
    public string getInternalStoragePath()
    {
        if (mQuickSDK != null)
        {
            return mQuickSDK.getInternalStoragePath();
        }
        return string.Empty;
    }

    /// <summary>
    /// 获取渠道ID
    /// </summary>
    /// <returns></returns>
    public int getSyteTroChannelID()
    {
        // Depends only on the platform, not on the SDK: 1000 on iPhone, 999 on Android and -1
        // elsewhere.
        if (Application.platform == RuntimePlatform.IPhonePlayer)
        {
            return 1000;
        }
        else if (Application.platform == RuntimePlatform.Android)
        {
            return 999;
        }
        else
        {
            return -1;
        }
    }

    /// <summary>
    /// 先行服的渠道ID
    /// </summary>
    public int getXianXingChannelID()
    {
        // Always returns the same value as getSyteTroChannelID.
        return getSyteTroChannelID();
    }

    /// <summary>
    /// 对存档做保护
    /// 将旧档复制到新的位置
    /// 在热更新的时候执行
    /// </summary>
  public  void takeSave()
    {
        // Forwarded to the SDK; without it nothing happens.
        if (mQuickSDK != null)
        {
            mQuickSDK.takeSave();
        }
    }

    public void initPushNotif()
    {
        if (mQuickSDK != null)
        {
            mQuickSDK.initPushNotif();
        }
        else
        {
            // Unlike the other forwarding methods, this one logs an error when the SDK is missing.
            Debug.LogError("QuickSDK is null,can not init PushNotif");
        }
    }

    public void copyToClipBoard(string content)
    {
        if (mQuickSDK != null)
        {
            mQuickSDK.copyToClipBoard(content);
        }
    }

    /// <summary>
    /// This analytics event and the ones below are forwarded unchanged, and dropped when there is
    /// no SDK.
    /// </summary>
    public void sendImportUserEvent(bool isFirstEnter)
    {
        if (mQuickSDK != null)
        {
            mQuickSDK.sendImportUserEvent(isFirstEnter);
        }
    }

    public void sendCreateUserEvent(string nickname, long registerTime, int gameGold)
    {
        if (mQuickSDK != null)
        {
            mQuickSDK.sendCreateUserEvent(nickname, registerTime, gameGold);
        }
    }

    public void sendGuideFinishEvent(long finishTime)
    {
        if (mQuickSDK != null)
        {
            mQuickSDK.sendGuideFinishEvent(finishTime);
        }
    }

    public void sendPrestigeAchieveEvent(long achieveTime)
    {
        if (mQuickSDK != null)
        {
            mQuickSDK.sendPrestigeAchieveEvent(achieveTime);
        }
    }

    public void sendLevelAchievedEvent(int lv)
    {
        if (mQuickSDK != null)
        {
            mQuickSDK.sendLevelAchievedEvent(lv);
        }
    }
}

/// <summary>
/// String constants whose values match their names.
/// </summary>
public class SDKEnum
{
    public const string YES = "YES";
    public const string NO = "NO";
    public const string CANCEL = "CANCEL";
}

/// <summary>
/// Named integer channel ids.
/// </summary>
public class ChannelID
{
    //Android官方应用
    public const int YingYongBao = 32;//应用宝
    public const int KuaiYongAndroid = 88;//飞流
}
