/*
 * Android SDK bridge that reuses the calls of its Facebook base class, together with plain data
 * holders for device info, role info reported to the SDK, and text shown during app update
 * downloads.
 */
using UnityEngine;

/// <summary>
/// Android 上的 QuickSDK 接入: 与 Facebook 接入走同一套调用, 另有内存档位查询
/// </summary>
public class QuickSDKAndroid : QuickSDKFaceBook
{
    public bool getIsLowMemory()
    {
        // Less than 1000 MB counts as low memory, the same cut DeviceProfiler uses for LOW.
        return SystemInfo.systemMemorySize < 1000;
    }
}

/// <summary>
/// 设备信息
/// </summary>
public class MobileInfo
{
    public string MobileBrand;
    public string MobileModel;
    public string OSVesion;
    public string UUID;
    /// <summary>
    /// Screen size is captured when the object is created and does not change afterwards.
    /// </summary>
    public float ScreenH = Screen.height;
    public float ScreenW = Screen.width;
    public string CpuFrequency = string.Empty;
    public int CpuType;

    public override string ToString()
    {
        return MobileBrand + " " + MobileModel + " " + OSVesion + " " + UUID;
    }
}

/// <summary>
/// 上报给 SDK 的游戏角色信息
/// </summary>
public class GameRoleInfo
{
    public string serverID;
    public string serverName;
    public string gameRoleName;
    public string gameRoleID;
    public string gameUserLevel;
    public string gameRoleBalance;
    public string partyName;
}

/// <summary>
/// 应用内更新下载时显示的文字
/// </summary>
public class updateAppWihtJavaLanguage
{
    public string nullUrl;
    public string checkNet;
    public string reTry;
    public string downLoading;
}
