/// <summary>
/// 公告下载: 读配置目录下的公告列表 (没有时读包内的), 交给 Main, 完成后通知
/// </summary>
public class NoticeDownLoader : SingletonTemplate<NoticeDownLoader>
{
    public const string NoticeFile = "Notice";

    public void startDownLoad()
    {
        // An empty string means no outer notice file was found; only in that case are the packaged
        // Notice.bytes requested.
        string json = GameConfig.loadOuterFile(NoticeFile, false);
        byte[] packaged = json == string.Empty ? ResourceBundlePoolEVDATO.RequestResourceFileImmediate(NoticeFile + ".bytes") : null;
        // If the packaged file also returns null, the empty string is passed to Main.
        if (packaged != null) SingletonBehaviour<Main>.Singleton.setNotice(packaged);
        else SingletonBehaviour<Main>.Singleton.setNotice(json);
        // The event fires whichever source was used.
        GlobalED.dispatchEvent(EventId.announceDownSuc, null);
    }
}

/// <summary>
/// 版本检查: 资源版本的文件列表交给文件列表下载器比对下载
/// </summary>
public class VersionListDownLoader : SingletonTemplate<VersionListDownLoader>
{
    public void check()
    {
        FileListDownLoaderNew.Singleton.startDownloadFileList();
    }
}
