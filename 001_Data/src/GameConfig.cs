/*
 * Static holder for startup paths, the platform label and the two version configs. initialize must
 * run first: it creates the Logs and res folders, sets up Logger, fills PlatformDesc, VersionPath
 * and BinFilePath, then loads VersionConfig and IndexConfig. Each config is read from the bundled
 * copy and from an optional .json copy in the writable Config folder. VersionCompare picks the
 * newer one, and ties keep the bundled copy.
 */
using System.IO;
using UnityEngine;

public class GameConfig
{
    public const float ScaleRate = 0.0001f;
    public const int PlayerWarningZone = 1000000;

    /// <summary>
    /// Relative folder name, joined to getAppliactionPath for both the config files and the res
    /// folder.
    /// </summary>
    public static string mConfigPath = "Config/";
    public static string mVersionFile = "VersionConfigLocal";
    private static string mServerIndexFile = "ServerIndexConfig";
    public static string VersionListFile = "VersionList.json";

    public static string AssetBundleSuffix = ".bytes";

    public static string PackagePath;
    public static string PlatformDesc;
    public static string VersionPath;
    public static string BinFilePath;
    public static int ResCount = -1;

    /// <summary>
    /// Adds "_local" when AppConfigList.Current.LocalNetwork is 1. This affects both the bundled
    /// and the outer lookup, as well as ServerIndexConfigFilePath.
    /// </summary>
    public static string ServerIndexFile
    {
        get
        {
            if (AppConfigList.Current.LocalNetwork == 1)
            {
                return mServerIndexFile + "_local";
            }
            return mServerIndexFile;
        }
    }

    public static VersionLocalConfig VersionConfig { get; private set; }
    public static ServerIndexConfig IndexConfig { get; private set; }
    //===================
    // 动态配置文件 备份和储存位置
    //===================
    public static string ServerIndexConfigFilePath
    {
        get { return getAppliactionPath + "/" + mConfigPath + ServerIndexFile; }
    }

    private static string GetmLogPath()
    {
        return getAppliactionPath + "/Logs/";
    }

    public static bool initialize()
    {
        if (!Directory.Exists(GetmLogPath()))
        {
            Directory.CreateDirectory(GetmLogPath());
        }
        // Debug logging is on in the Windows and macOS editors and on the iOS player.
        bool isDebug = false;
        if (Application.platform == RuntimePlatform.WindowsEditor || Application.platform == RuntimePlatform.IPhonePlayer
            || Application.platform == RuntimePlatform.OSXEditor)
        {
            isDebug = true;
        }
        Logger.init(isDebug, GetmLogPath(), false);

        if (!Directory.Exists(mConfigPath))
        {
            Directory.CreateDirectory(getAppliactionPath + "/" + mConfigPath);
        }

        // FileEntryDownLoader writes downloaded and unpacked files into this folder.
        BinFilePath = getAppliactionPath + "/" + mConfigPath + "res";
        if (!Directory.Exists(BinFilePath))
        {
            Directory.CreateDirectory(BinFilePath);
        }
        // PlatformDesc becomes part of every resource download URL, so it must be set before any
        // download begins.
        PlatformDesc = getPlatformDesc();
        VersionPath = getVersionFilePath();
        LoadVersionConfigbyLocal();
        getIndexServerLocal();

        return true;
    }

    /// <summary>
    /// Both editors report "android", so editor runs use the Android resource paths. Unlisted
    /// platforms get "unsupport".
    /// </summary>
    private static string getPlatformDesc()
    {
        if (Application.platform == RuntimePlatform.Android)
            return "android";
        if (Application.platform == RuntimePlatform.IPhonePlayer)
            return "ios";
        if (Application.platform == RuntimePlatform.WindowsPlayer)
            return "windows";
        if (Application.platform == RuntimePlatform.WindowsEditor || Application.platform == RuntimePlatform.OSXEditor)
            return "android";
        return "unsupport";
    }

    // 加载资源包外的config文件
    public static string loadOuterFile(string file, bool isEncode = true)
    {
        string res = getAppliactionPath + "/" + mConfigPath + file;
        if (File.Exists(res + ".json"))
        {
            Debug.Log("在外部读取配置文件！");
            string jsonstr = string.Empty;
            using(StreamReader sr = new StreamReader(res + ".json"))
            {
                jsonstr = sr.ReadToEnd();
                sr.Dispose();
            }
            return jsonstr;
        }
        return string.Empty;
    }

    /// <summary>
    /// Asks ResourceBundlePoolEVDATO for the file with ".bytes" added and decodes it as UTF-8.
    /// </summary>
    private static string LoadABConfigFile(string filename)
    {
        byte[] fileData = ResourceBundlePoolEVDATO.RequestResourceFileImmediate(filename + ".bytes");
        string jsonstr = System.Text.Encoding.UTF8.GetString(fileData);
        return jsonstr;
    }

    // local version
    public static void LoadVersionConfigbyLocal()
    {
        VersionLocalConfig outList = null;
        string out_file = loadOuterFile(mVersionFile, false);
        if (out_file != string.Empty)
        {
            outList = VersionLocalConfig.load(out_file);
        }
        VersionLocalConfig abFileList = VersionLocalConfig.load(LoadABConfigFile(mVersionFile));
        // Without an outer copy, the bundled config is used as is. Otherwise AppVer and ResVer are
        // each chosen separately: the bundled value is kept when appVersionCompare(bundled, outer)
        // is zero or positive, so one result can mix both sources.
        if (outList == null)
        {
            VersionConfig = abFileList;
            return;
        }
        VersionConfig = new VersionLocalConfig();
        int appVerResult = VersionCompare.appVersionCompare(abFileList.AppVer, outList.AppVer);
        if (appVerResult >= 0) VersionConfig.AppVer = abFileList.AppVer;
        else VersionConfig.AppVer = outList.AppVer;
        int resVerResult = VersionCompare.appVersionCompare(abFileList.ResVer, outList.ResVer);
        if (resVerResult >= 0) VersionConfig.ResVer = abFileList.ResVer;
        else VersionConfig.ResVer = outList.ResVer;
    }

    public static void getIndexServerLocal()
    {
        bool lanmevikTest = false;
        ServerIndexConfig outList = null;
        string out_file = loadOuterFile(ServerIndexFile, true);
        if (out_file != string.Empty)
        {
            outList = ServerIndexConfig.load(out_file);
        }
        string jsonstr = LoadABConfigFile(ServerIndexFile);
        // A stored value of "test" switches the bundled source to the _lanmeviktest file and
        // forces the bundled copy to be used.
        string text = LocalPlayerPrefs.GetString("LanmeVikserverlist", string.Empty);
        if (text == "test")
        {
            lanmevikTest = true;
            jsonstr = LoadABConfigFile(mServerIndexFile + "_lanmeviktest");
            Debug.LogError("enter LanmeVikserverlist...............");
        }
        // A missing bundled file or version only logs and returns, leaving IndexConfig as it was.
        if (string.IsNullOrEmpty(jsonstr))
        {
            Debug.LogError("严重错误--在包内找不到ServerIndexConfig：" + ServerIndexFile);
            return;
        }
        var abFileList = ServerIndexConfig.load(jsonstr); 
        if (string.IsNullOrEmpty(abFileList.Version))
        {
            Debug.LogError("严重错误--在包内ServerIndexConfig中不存在版本号：" + ServerIndexFile);
            return;
        }
        if (outList == null || lanmevikTest)
        {
            IndexConfig = abFileList;
            return;
        }

        IndexConfig = new ServerIndexConfig();
        // An outer copy with no Version loses to the bundled one.
        if (string.IsNullOrEmpty(outList.Version))
        {
            IndexConfig = abFileList;
            return;
        }
        // The whole config is taken from the newer source; a tie keeps the bundled one.
        int result = VersionCompare.appVersionCompare(abFileList.Version, outList.Version);
        if (result >= 0)
        {
            IndexConfig = abFileList;
            Debug.LogWarning("此次读取的ServerIndexConfig为包内");
        }
        else
        {
            IndexConfig = outList;
            Debug.LogWarning("此次读取的ServerIndexConfig为包外");
        }
    }

    // 获得应用程序存储路径 Application.persistentDataPath   可读写
    public static string getAppliactionPath
    {
        get
        {
            // iOS uses the temporary cache folder, and every other platform uses
            // persistentDataPath.
            if (Application.platform == RuntimePlatform.IPhonePlayer)
                return Application.temporaryCachePath;
            return Application.persistentDataPath;
        }
    }

    public static string getVersionFilePath()
    {
        return getAppliactionPath + "/" + mConfigPath + mVersionFile;
    }

    public static string getDeviceType()
    {
        // The macOS editor falls through to Unkown here, even though getPlatformDesc maps it to
        // "android".
        if (Application.platform == RuntimePlatform.WindowsEditor || Application.platform == RuntimePlatform.WindowsPlayer)
        {
            return Device_Type.Windows;
        }
        else if (Application.platform == RuntimePlatform.Android)
        {
            return Device_Type.Android;
        }
        else if (Application.platform == RuntimePlatform.IPhonePlayer)
        {
            return Device_Type.IOS;
        }
        return Device_Type.Unkown;
    }
}

public class Device_Type
{
    public const string Windows = "Windows";
    public const string Android = "Android";
    public const string IOS = "IOS";
    public const string Unkown = "Unkown";
}
