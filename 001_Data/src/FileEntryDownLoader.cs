/*
 * Downloads a queue of resource files one at a time, checks each one's MD5 against the server
 * list, and writes it under GameConfig.BinFilePath, unpacking .zip bundles into their member
 * files. After that it fetches the abcd.bytes entry, but only when that entry's MD5 differs from
 * the one in the locally saved list. The user must confirm a size prompt before the chain starts.
 * Each finished file moves from abfiles to downABFiles, so the head of abfiles is the file in
 * flight, and progress is computed from both lists. Timeouts and failures show a two-button popup
 * that either retries the same file or quits. Both the abcd download and the skip path end with
 * event 101207.
 */
using System;
using System.Collections.Generic;
using System.IO;
using UnityEngine;
using UnityEngine.Events;

public class FileEntryDownLoader : SingletonTemplate<FileEntryDownLoader>
{
    /// <summary>
    /// Server config passed to startDownLoad. It supplies versionDes and the from/to versions, and
    /// it is written to local storage once every queued file has been saved.
    /// </summary>
    private FileListConfig mFileListConfig;
    // 文件入口
    private FileEntry mABCDEntry = null; // 资源更新后，最后覆盖 abcd文件, 
    //============================================
    private FileListConfig localList;
    /// <summary>
    /// Pending files, with the head being the one currently requested. startDownLoad replaces this
    /// list only when it is given a non-null list; otherwise the list keeps its earlier contents.
    /// </summary>
    private List<FileEntry> abfiles = new List<FileEntry>();
    /// <summary>
    /// Files completed so far. OnProgress sums their sizes to get the bytes already downloaded.
    /// </summary>
    private List<FileEntry> downABFiles = new List<FileEntry>();

    /// <summary>
    /// Sum of the sizes in abfiles when the prompt is shown. It is the progress denominator and the
    /// value returned by getTotleSize.
    /// </summary>
    private int totalSize;
    /// <summary>
    /// Running count of member files unpacked from .zip bundles by SaveABFile.
    /// </summary>
    private int allfile_Count = 0;
    /// <summary>
    /// Timeout passed to WWWLoaderURL.addRequest for both the AB-file requests and the abcd
    /// request.
    /// </summary>
    private float mTimeout = 12000;

    /// <summary>
    /// Only the first server entry whose name contains abcd.bytes is considered. If the local list
    /// has an abcd entry with the same md5, mABCDEntry is cleared and the abcd step is skipped. For
    /// example, server md5 X with local X skips the download, while local Y downloads it.
    /// </summary>
    public void startDownLoad(FileListConfig fileListConfig, List<FileEntry> abList = null)
    {
        // The local list compared here is the one written by FileListConfigLocal.Write after the
        // previous full download finished.
        FileListConfig localFLCList = FileListConfigLocal.Read();
        mABCDEntry = null;
        mFileListConfig = fileListConfig;
        if (mFileListConfig.cfg != null)
        {
            foreach (FileEntry fe in mFileListConfig.cfg)
            {
                // 资源文件
                if (fe.filename.Contains("abcd.bytes"))
                {
                    mABCDEntry = fe;
                    if (localFLCList != null && localFLCList.cfg != null)
                    {
                        foreach (FileEntry local_fe in localFLCList.cfg)
                        {
                            if (local_fe.filename.Contains("abcd.bytes") && local_fe.md5 == fe.md5)
                            {
                                mABCDEntry = null;
                                break;
                            }
                        }
                    }
                    break;
                }
            }
        }
        if (abList != null)
        {
            this.abfiles = abList;
        }
        StartDownLoadABFile();
    }

    private void StartDownLoadABFile()
    {
        // With nothing queued, the prompt is skipped and control goes straight to the abcd step.
        if (abfiles.Count <= 0)
        {
            startDownloadAbcd();
            return;
        }
        totalSize = 0;
        for (int i = 0; i < abfiles.Count; i++)
        {
            totalSize += abfiles[i].size;
        }
        // The size is shown in KB by integer division, so 5000 bytes shows as 4. A non-empty
        // versionDes replaces the default language text as the format string, with the same
        // argument.
        string texttip0 = string.Format(BeanFactory.getLanguageContent(20330), totalSize / 1024);
        if (!string.IsNullOrEmpty(mFileListConfig.versionDes))
        {
            texttip0 = string.Format(mFileListConfig.versionDes, totalSize / 1024);
        }
        // Downloading starts only when the user presses OK, because StartDownloadNextABFile is the
        // OK callback.
        SingletonEx<CommonCtr>.Singleton.showThirdView(texttip0, EnumPopupTitleType.tip).setType(PopupBtnType.SingleBtn).setOk(null, StartDownloadNextABFile);
    }

    private void StartDownloadNextABFile()
    {
        if (abfiles.Count <= 0)
        {
            startDownloadAbcd();
        }

        // The URL is the resource server base plus "Res/", the platform label and the head file's
        // name.
        string url = ServerList.Singleton.getResourceUrl() + "Res/" + GameConfig.PlatformDesc + "/" + abfiles[0].filename;
        WWWLoaderURL.Singleton.addRequest(url, mTimeout, OnFileAbCmp, OnABTimeOutCallBack, OnABFailCallBack, OnProgress, "_UpdateRes");
    }

    private void OnFileAbCmp(WWW www)
    {
        if (www == null || !www.isDone || abfiles.Count == 0)
        {
            Logger.err("FileAB下载失败:" + (www != null ? www.url : "null"));
            return;
        }
        ServerUrlEntry.resetAll(ServerList.Singleton.ResourceServer);
        // A response counts only if its MD5 equals the entry's md5. A mismatch shows a notice and
        // then the failure popup, so the same head file can be retried.
        string md5str = ToolsExEVDATO.getMd5(www.bytes);
        if (md5str != abfiles[0].md5)
        {
            TipNotifier.Singleton.AddNotify(BeanFactory.getLanguageContent(Convert.ToInt16(StrFixedLanguage.lang_20021)), 2, true);
            OnABFailCallBack();
            return;
        }
        else
        {
            // The file stays at the head of abfiles until it is saved, so retries and progress
            // still refer to it.
            string abFile = GameConfig.BinFilePath + "/" + (abfiles[0]).filename;
            if (!SaveABFile(abFile, www.bytes))
            {
                OnABFailCallBack();
                return;
            }
            Debug.LogWarning("下载成功:" + (abfiles[0]).filename);
        }
        // The file is added to downABFiles before it is removed from abfiles, which keeps
        // OnProgress totals consistent. Each finished file is also recorded via
        // FileListConfigDownLocal, which FileListDownLoaderNew reads to skip files whose md5
        // already matches next time.
        downABFiles.Add(abfiles[0]);
        FileListConfigDownLocal.Write(abfiles[0]);
        abfiles.RemoveAt(0);
        // When the queue empties, the whole server config is saved locally; startDownLoad compares
        // abcd md5s against that saved list. Then the abcd step runs.
        if (abfiles.Count == 0)
        {
            Debug.Log("RES DOWNLAOD COM...START ABCD....");
            // 写下载log
            FileListConfigLocal.Write(mFileListConfig);
            startDownloadAbcd();
        }
        else StartDownloadNextABFile();
    }

    /// <summary>
    /// Returns false when the bundle holds no entries or an entry has an unaccepted extension.
    /// Member files written before that point stay on disk.
    /// </summary>
    private bool SaveABFile(string filename, byte[] content)
    {
        // 解压缩
        if (filename.EndsWith(".zip"))
        {
            ABFileComboTool sffileCombo = new ABFileComboTool(content);
            List<TempABFile> sffilelist = sffileCombo.ReadAllABFile();
            if (sffilelist.Count <= 0)
            {
                return false;
            }
            allfile_Count += sffilelist.Count;
            foreach (TempABFile sfitem in sffilelist)
            {
                string file = System.IO.Path.GetFileName(filename);
                // Each member is written beside the bundle by swapping the bundle's file name in
                // the path for the member name. For example, res/a_3.zip holding x.png gives
                // res/x.png.
                string tempname = filename.Replace(file, sfitem.name);
                // Only .png, .jpg, .wmf and .bytes members are accepted.
                if (tempname.EndsWith(".png") || tempname.EndsWith(".jpg")
                      || tempname.EndsWith(".wmf") || tempname.EndsWith(".bytes"))
                {
                    if (File.Exists(tempname))
                    {
                        File.Delete(tempname);
                    }
                    File.WriteAllBytes(tempname, sfitem.data);
                }
                else
                {
                    // 不是所有分装文件存储到指定位置
                    return false;
                }
            }
        }
        else
        {
            // Non-zip files are written as they are, replacing any existing copy.
            if (File.Exists(filename))
            {
                File.Delete(filename);
            }
            using (FileStream fs = new FileStream(filename, FileMode.Create, FileAccess.ReadWrite))
            {
                fs.Write(content, 0, content.Length);
                fs.Flush();
                fs.Close();
            }
        }
        return true;
    }

    /// <summary>
    /// Retry calls StartDownloadNextABFile, which re-requests the current head file; the other
    /// button quits through quitApp.
    /// </summary>
    private void OnABTimeOutCallBack()
    {
        Logger.err("AB file下载超时, filename:" + abfiles[0].filename);
        SingletonEx<CommonCtr>.Singleton.ShowThirdView(BeanFactory.getLanguageContent(20001)
                , BeanFactory.getLanguageContent(10143), PopupBtnType.DoubleBtn
                , null, delegate {
                    StartDownloadNextABFile();
                }, null, quitApp);
    }

    private void OnABFailCallBack()
    {
        Logger.err("AB file下载失败, filename:" + abfiles[0].filename);
        SingletonEx<CommonCtr>.Singleton.ShowThirdView(BeanFactory.getLanguageContent(20001)
                , BeanFactory.getLanguageContent(10144), PopupBtnType.DoubleBtn
                , null, delegate {
                    StartDownloadNextABFile();
                }, null, quitApp);
    }

    /// <summary>
    /// progress is the current file's fraction. For example, finished files of 300 and 200, a
    /// 1000-byte head at 0.5 and a totalSize of 2000 give (500+500)/2000 = 0.5, which is dispatched
    /// as event 101204.
    /// </summary>
    private void OnProgress(float progress)
    {
        // 	已经下载的downABFiles 和当前正在下载的 abfiles[0]
        int hadlesize = 0;
        for (int i = 0; i < downABFiles.Count; i++)
        {
            hadlesize += downABFiles[i].size;
        }

        float current_bytes = abfiles[0].size * progress;
        float curProgress = (hadlesize + current_bytes) / totalSize;
        GlobalED.Singleton.ED.dispatchEvent(101204, curProgress);
    }

    private void quitApp()
    {
        ConnectManager.Singleton.quitGame();
    }

    /// <summary>
    /// mABCDEntry is null when the list had no abcd entry or its md5 matched the local one. In that
    /// case completion (event 101207) is signalled at once.
    /// </summary>
    private void startDownloadAbcd()
    {
        if (mABCDEntry != null)
        {
            RequestDownloadABCD();
        }
        else
        {
            GlobalED.Singleton.ED.dispatchEvent(101207, null);
        }
    }

    private void RequestDownloadABCD()
    {
        // Unlike AB files, this URL includes ResVersion and a "/Bin/" folder instead of "Res/".
        string url = ServerList.Singleton.getResourceUrl() + ServerList.Singleton.ResVersion + "/" + GameConfig.PlatformDesc + "/Bin/" + mABCDEntry.filename;
        WWWLoaderURL.Singleton.addRequest(url, mTimeout, onABCDCmp, onABCDTimeoutCallBack, onABCDFailCallBack, "_Update");
    }

    private void onABCDCmp(WWW www)
    {
        // An empty or unfinished response retries at once, with no popup.
        if (www == null || www.bytes == null || www.bytes.Length == 0 || !www.isDone)
        {
            Logger.err("ABCD下载失败");
            startDownloadAbcd();
            return;
        }
        ServerUrlEntry.resetAll(ServerList.Singleton.ResourceServer);
        string md5str = ToolsExEVDATO.getMd5(www.bytes);
        // An MD5 mismatch also retries automatically, after the notice.
        if (md5str != mABCDEntry.md5)
        {
            TipNotifier.Singleton.AddNotify(BeanFactory.getLanguageContent(Convert.ToInt16(StrFixedLanguage.lang_20021)), 2, true);
            startDownloadAbcd();
            return;
        }
        string abcdFile = GameConfig.BinFilePath + "/" + mABCDEntry.filename;
        if (File.Exists(abcdFile))
        {
            File.Delete(abcdFile);
        }
        using (FileStream fs = new FileStream(abcdFile, FileMode.Create, FileAccess.ReadWrite))
        {
            fs.Write(www.bytes, 0, www.bytes.Length);
            fs.Dispose();
        }
        // The resource version is raised to ResVersion and saved before the same completion event
        // that the skip path sends.
        GameConfig.VersionConfig.increaseResVerAndSave(ServerList.Singleton.ResVersion);
        GlobalED.Singleton.ED.dispatchEvent(101207, null);
    }

    /// <summary>
    /// Here Retry calls RequestDownloadABCD directly, without going back through startDownloadAbcd.
    /// </summary>
    private void onABCDTimeoutCallBack()
    {
        Logger.err("ABCD下载超时");
        SingletonEx<CommonCtr>.Singleton.ShowThirdView(BeanFactory.getLanguageContent(20001)
                , BeanFactory.getLanguageContent(10143), PopupBtnType.DoubleBtn
                , null, delegate {
                    RequestDownloadABCD();
                }, null, quitApp);
    }

    private void onABCDFailCallBack()
    {
        Logger.err("ABCD下载失败");
        SingletonEx<CommonCtr>.Singleton.ShowThirdView(BeanFactory.getLanguageContent(20001)
                , BeanFactory.getLanguageContent(10144), PopupBtnType.DoubleBtn
                ,null, delegate {
                    RequestDownloadABCD();
        }, null, quitApp);
    }

    /// <summary>
    /// Returns null when no config has been set or it carries no fromVersion.
    /// </summary>
    public string getResFromVersion()
    {
        if (mFileListConfig != null && mFileListConfig.fromVersion != null)
        {
            return this.mFileListConfig.fromVersion;
        }
        return null;
    }

    public string getResToVersion()
    {
        if (mFileListConfig != null && mFileListConfig.toVersion != null)
        {
            return this.mFileListConfig.toVersion;
        }
        return null;
    }

    /// <summary>
    /// Returns -1 when nothing was queued, since totalSize stays 0 then.
    /// </summary>
    public int getTotleSize()
    {
        if (totalSize > 0)
        {
            return this.totalSize;
        }
        return -1;
    }
}

/// <summary>
/// One member unpacked by ABFileComboTool. name becomes the file name next to the bundle, and data
/// is written unchanged.
/// </summary>
public class TempABFile
{
    public string name;
    public byte[] data;
}
