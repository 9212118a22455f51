using System.Reflection;
using UnityEngine;


/// <summary>
/// Static holder for the loaded AppConfig. Current stays null until LoadConfigASync or the setter
/// runs.
/// </summary>
public class AppConfigList
{
    static AppConfig mConfigList;

    static void Init(AppConfig cfgDatas)
    {
        mConfigList = cfgDatas;
        int count = cfgDatas.GetType().GetFields().Length;
        FieldInfo[] fieldArray = cfgDatas.GetType().GetFields();

        if(mConfigList.open_netflow == 1) 
        {
        }

        if(mConfigList.open_sceneloadperf == 1)
        {
        }
        if(mConfigList.open_netflow == 1)
        {
        }
    }

    /// <summary>
    /// If the loader returns null, a default AppConfig is used instead. After this call Current is
    /// never null, and every int switch reads 0.
    /// </summary>
    public static void LoadConfigASync()
    {
        UnityEngine.Debug.LogError("begin load appconfig.bytes");
        var temp = ConfigLoader.LoadJsonFile<AppConfig>("appconfig.bytes");
        if(temp == null)
        {
            UnityEngine.Debug.LogError("app_config is null");
            temp = new AppConfig();
        }
        Init(temp);
    }

    public static AppConfig Current
    {
        get
        {
            return mConfigList;
        }
        set
        {
            mConfigList = value;
        }
    }
}

public class AppConfig
{
    /// <summary>
    /// 0--正式环境 1--发布前测试环境 [2--本地二级测试环境] 3--外网测试环境
    /// </summary>
    public int LocalNetwork;
    /// <summary>
    /// UI版本号
    /// </summary>
    public string AppVer;
    /// <summary>
    /// 资源版本号
    /// </summary>
    public string ResVer;
    /// <summary>
    /// 语言版本
    /// </summary>
    public string language;
    /// <summary>
    /// 开启GM工具 0-关闭  1-任意登录时开启  2-游客登录开启
    /// </summary>
    public int OpenGM;
    /// <summary>
    /// 0-关闭 1-开启
    /// </summary>
    public int OpenGuide;
    /// <summary>
    /// show log  if need
    /// </summary>
    public int open_log;
    /// <summary>
    /// open send receive data stream 
    /// </summary>
    public int open_netflow;
    /// <summary>
    /// open scene load time,class is LoadBenchmark
    /// </summary>
    public int open_sceneloadperf;
    /// <summary>
    /// open profile　ＩＯＳ推荐关闭
    /// </summary>
    public int open_profile;
    /// <summary>
    /// open cache policy
    /// </summary>
    public int open_cachepolicy;
    /// <summary>
    /// open dlc: scene dlc,but now close is better
    /// </summary>
    public int open_dlc;
    /// <summary>
    /// 1-openvoice 2-qip
    /// </summary>
    public int sdk_type;
    /// <summary>
    /// 1--open 0--close
    /// </summary>
    public int open_xianxing;
    /// <summary>
    /// 1--open 
    /// </summary>
    public int open_cg;

    public int open_bugly;

    public int open_errorlog; // 0 -- 关闭 1--开启

    /// <summary>
    /// 是否打开新手引导
    /// </summary>
    public int Guide
    {
        // A stored "WanYongGuide" value of "1" forces the guide off (0) whatever OpenGuide says.
        // Any other value falls back to the config field.
        get
        {
            string key = LocalPlayerPrefs.GetString("WanYongGuide", string.Empty);
            if (key == "1")
            {
                return 0;
            }
            return OpenGuide;
        }
    }

    /// <summary>
    /// Comes from the SDK manager's channel type, not from the sdk_type field.
    /// </summary>
    public int getSDKType
    {
        get
        {
            return SingletonTemplate<QuickSDKMgr>.Singleton.getChannelType();
        }
    }
}
