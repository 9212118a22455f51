/*
 * Decides at startup whether the installed app must be replaced by a newer build, using the app
 * version advertised by ServerList. check first downloads the subpackage file list through
 * DownLoadSubPackage, and only its complete status leads on to checkAppUpdate. checkAppNeedUpdate
 * also empties and recreates the local Config folder whenever the server's app version differs
 * from the one saved in LocalPlayerPrefs. If an update is needed, the player gets a two-button
 * popup: cancel quits, and OK fetches a per-channel JSON whose platform download URL is then
 * opened. If no update is needed, control passes to VersionListDownLoader.
 */
using UnityEngine;
using System.IO;
using System;
using ICSharpCode.SharpZipLib.Zip;

public class AppUpdater : SingletonTemplate<AppUpdater>
{
    /// <summary>
    /// Set from the server list in checkAppNeedUpdate and passed to QuickSDKMgr along with a
    /// download URL in startDownloadApk.
    /// </summary>
    private string mNewAppVersion;
    /// <summary>
    /// Timeout handed to WWWLoaderURL for the per-channel update JSON request.
    /// </summary>
    private float mTimeout = 5;

    /// <summary>
    /// Deletes every file and subfolder under dir but keeps dir itself. Throws
    /// DirectoryNotFoundException if dir does not exist.
    /// </summary>
    public static void ClearFolder(string dir)
    {
        foreach (string d in Directory.GetFileSystemEntries(dir))
        {
            if (File.Exists(d))
            {
                FileInfo fi = new FileInfo(d);
                // The flags enum's ToString lists each set flag, for example "ReadOnly, Archive",
                // so the substring test catches read-only files that also carry other flags.
                // Resetting to Normal lets File.Delete remove them.
                if (fi.Attributes.ToString().IndexOf("ReadOnly") != -1)
                    fi.Attributes  = FileAttributes.Normal; 
                File.Delete(d);  //直接删除其中的文件                     
            }
            else
            {
                DirectoryInfo d1 = new DirectoryInfo(d);
                // Non-empty folders are emptied first because a non-recursive Directory.Delete
                // throws on a folder that still has content.
                if (d1.GetFileSystemInfos().Length != 0)
                {
                    ClearFolder(d1.FullName);////递归删除子文件夹
                }
                Directory.Delete(d);
            }
        }
    }

    public void check()
    {
        // Statuses other than complete and err are ignored, and err is only logged, so the startup
        // flow goes no further in that case.
        DownLoadSubPackage.Singleton.StarDownLoadSubpackageFileList((DLSubpackageStatus status) =>
            {
                if (status == DLSubpackageStatus.complete)
                {
                    checkAppUpdate();
                }
                else if (status == DLSubpackageStatus.err)
                {
                    Debug.LogError("下载 分包资源文件失败");
                }
            });
    }

    public void checkAppUpdate()
    {
        bool res = checkAppNeedUpdate();
        if (res)
        {
            // Cancel quits the application, and OK starts fetching the update URL list.
            CommonCtr.Singleton.showThirdView<string>(BeanFactory.getLanguageContent(19801185), null).setType(PopupBtnType.DoubleBtn, null, null, null, null).setCancel(null, this.quitApp).setOk(null, this.onUpdateAppConfirm);
        }
        else
        {
            // No app update is needed, so the resource version check runs next.
            VersionListDownLoader.Singleton.check();
        }
    }
    /// <summary>
    /// Returns true only when VersionCompare ranks the server app version strictly above
    /// GameConfig.VersionConfig.AppVer. If the server list lacks an app or resource version, a
    /// notice is shown and the method returns false.
    /// </summary>
    private bool checkAppNeedUpdate()
    {
        ServerList s = ServerList.Singleton;
        mNewAppVersion = s.AppVersion;
        if (s == null || string.IsNullOrEmpty(s.AppVersion) || string.IsNullOrEmpty(s.ResourceVersion))
        {
            TipNotifier.Singleton.AddNotify(BeanFactory.getLanguageContent(Convert.ToInt16(StrFixedLanguage.lang_20017)));
            return false;
        }
     
        // Spaces are stripped only for the saved-version comparison, so "1.0 .2" and "1.0.2" count
        // as the same saved version.
        string currentversion = s.AppVersion.Replace(" ", string.Empty);
        string configFilePath;
        // Example: saved "1.0.1", server "1.0.2" leads to Config being wiped and recreated with an
        // empty res subfolder. With a matching saved version the folder is left alone.
        if (!LocalPlayerPrefs.HasKey("currentVersion") || LocalPlayerPrefs.GetString("currentVersion", string.Empty) != currentversion)
        {
            configFilePath = GameConfig.getAppliactionPath + "/Config";
            ClearFolder(configFilePath);
                
            Directory.CreateDirectory(configFilePath);
            Directory.CreateDirectory(configFilePath + "/res");
        }

        // The saved version is overwritten on every call, so the wipe happens once per change of
        // server version.
        LocalPlayerPrefs.SetString("currentVersion", currentversion);
        LocalPlayerPrefs.Save();

        // A negative result means the client is ahead of the server list, and this is treated as
        // "no update".
        int compareResult = VersionCompare.appVersionCompare(s.AppVersion, GameConfig.VersionConfig.AppVer);
        if (compareResult < 0)
        {
            Logger.dbg("服务器列表的APP版本号[" + s.AppVersion + "]小于客户端APP版本号[ " + GameConfig.VersionConfig.AppVer + "]");
            return false;
        }
        else if (compareResult > 0)
        {
            Logger.dbg("程序版本过低，需要更新版本！本地版本号: [" + GameConfig.VersionConfig.AppVer + "]服务器版本号: [" + s.AppVersion + "]");
            return true;
        }

        Logger.dbg("相同版本！本地版本号: [" + GameConfig.VersionConfig.AppVer + "]服务器版本号: [" + s.AppVersion + "]");
        return false;
    }
    void onUpdateAppConfirm()
    {
        startDownloadUpdateList(ServerList.Singleton);
    }

    void startDownloadUpdateList(ServerList list)
    {
        // A channel of -1 maps to the name "windows". When open_xianxing is 1, the xianxing
        // channel ID replaces the normal one.
        int channel = (SingletonTemplate<QuickSDKMgr>.Singleton.getChannelType());
        if (AppConfigList.Current.open_xianxing == 1)
        {
            channel = (SingletonTemplate<QuickSDKMgr>.Singleton.getXianXingChannelID());
        }
        string channelID = channel != -1 ? channel.ToString() : "windows";

        // Example: channel 12 gives a random base from UpdateUrls followed by "12.json".
        string updateUrl = ServerUrlEntry.getRandomOneUrl(list.UpdateUrls) + channelID + ".json";
        Logger.dbg("下载平台包更新地址: " + updateUrl);

        WWWLoaderURL.Singleton.addRequest(updateUrl, mTimeout, onUpdateUrlFinish, onUpdateUrlTimeout, onUpdateUrlFailed,"_Update");
    }

    /// <summary>
    /// An empty response shows a notice and immediately repeats the request. This method sets no
    /// limit on how many times it repeats.
    /// </summary>
    void onUpdateUrlFinish(WWW www)
    {
        string content = WWWLoaderURL.getWWWString(www); 
        if (string.IsNullOrEmpty(content))
        {
            TipNotifier.Singleton.AddNotify(BeanFactory.getLanguageContent(Convert.ToInt16(StrFixedLanguage.lang_20018)));
            startDownloadUpdateList(ServerList.Singleton);
            return;
        }

        // Only the Android and iOS download fields are read. Each one is opened in the system
        // browser through Application.OpenURL.
        DownloadUrlJsonData url = JsonUtility.FromJson<DownloadUrlJsonData>(content);
        string downloadUrl = string.Empty;
        if (Application.platform == RuntimePlatform.Android)
        {
            downloadUrl = url.download_url_android;
            Logger.err("Android自动更新地址为： " + downloadUrl);

            Application.OpenURL(downloadUrl); 
        }
        else if (Application.platform == RuntimePlatform.IPhonePlayer)
        {
            Logger.err("IOS自动更新地址为： " + url.download_url_ios);
            downloadUrl = url.download_url_ios;
            Application.OpenURL(downloadUrl);
        }
        else
        {
            // Platforms other than Android and iOS open a fixed address instead of a parsed URL.
            Application.OpenURL("www.baidu.com");
        }
    }
    void startDownloadApk(string downloadUrl)
    {
        QuickSDKMgr.Singleton.updateApplication(downloadUrl,mNewAppVersion);
    }
    /// <summary>
    /// Failure and timeout behave the same way: they end the WebDownloadUtils download state and
    /// show a single-button popup whose button quits the app.
    /// </summary>
    void onUpdateUrlFailed()
    {
        WebDownloadUtils.finishDownload();
        CommonCtr.Singleton.ShowThirdView<string>(BeanFactory.getLanguageContent(20001),
                                                       BeanFactory.getLanguageContent(10155), PopupBtnType.SingleBtn, null, quitApp, null);
    }

    void onUpdateUrlTimeout()
    {
        WebDownloadUtils.finishDownload();

        CommonCtr.Singleton.ShowThirdView<string>(BeanFactory.getLanguageContent(20001),
                                                       BeanFactory.getLanguageContent(10155), PopupBtnType.SingleBtn, null, quitApp, null);
    }

    void quitApp()
    {
        Application.Quit();
    }
}
