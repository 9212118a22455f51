/*
 * Requests FileList.json from the resource server and compares its files with the locally recorded
 * download list by name and md5. Only new or changed files are passed to FileEntryDownLoader,
 * sorted by number. The abcd.bytes entry is left out, because FileEntryDownLoader picks it from
 * the config's cfg list itself. Every failure path leads back to startDownloadFileList, either
 * directly or after a one-button popup.
 */
using System;
using System.Collections.Generic;
using UnityEngine.Events;

public class FileListDownLoaderNew : SingletonTemplate<FileListDownLoaderNew>
{
    /// <summary>
    /// Timeout passed to WWWLoaderURL.addRequest for the file-list request.
    /// </summary>
    private float mTimeout = 5;

    // 发起文件列表http请求
    public void startDownloadFileList()
    {
        ServerList serverlist = ServerList.Singleton;
        // 没有可用的下载地址
        if (ServerUrlEntry.tryAll(serverlist.ResourceServer))
        {
            // Confirming this popup runs startDownloadFileList again.
            SingletonEx<CommonCtr>.Singleton.ShowThirdView(BeanFactory.getLanguageContent(20001)
                    , BeanFactory.getLanguageContent(10156), PopupBtnType.SingleBtn, null, onFileListFailedConfirm, null, null);
            return;
        }
        // The URL is the server base, ResVersion, the platform label and FileList.json.
        string url = serverlist.getResourceUrl() + serverlist.ResVersion + "/" + GameConfig.PlatformDesc + "/FileList.json";
        if (string.IsNullOrEmpty(url))
        {
            return;
        }
        Logger.dbg("下载文件列表：" + url);
        WWWLoaderURL.Singleton.addRequest(url, mTimeout, onFileListSuccess, onFileListTimeout, onFileListFailed, string.Empty);
    }

    private void onFileListSuccess(UnityEngine.WWW www)
    {
        string text = System.Text.Encoding.UTF8.GetString(www.bytes);
        Logger.dbg("res update:" + text);
        if (string.IsNullOrEmpty(text))
        {
            TipNotifier.Singleton.AddNotify(BeanFactory.getLanguageContent(Convert.ToInt16(StrFixedLanguage.lang_20024)), 2, true);
            // 重新下载
            startDownloadFileList();
            return;
        }
        ServerUrlEntry.resetAll(ServerList.Singleton.ResourceServer);
        // The list counts as damaged when parsing returns null or toVersion is empty.
        FileListConfig serverList = FileListConfig.load(text);
        if (serverList == null || string.IsNullOrEmpty(serverList.toVersion))
        {
            Logger.err("文件列表已经损坏,请从新下载!");
            SingletonEx<CommonCtr>.Singleton.ShowThirdView(BeanFactory.getLanguageContent(20001)
                    , BeanFactory.getLanguageContent(10156), PopupBtnType.SingleBtn, null, onFileListFailedConfirm, null, null);
            return;
        }

        // This local list gets each file appended by FileEntryDownLoader as it finishes, so files
        // completed in an interrupted run are skipped here.
        FileListConfig localFLCList = FileListConfigDownLocal.Read();
        List<FileEntry> downFileList = new List<FileEntry>();
        int totalSize = 0;
        if (serverList.files != null)
        {
            foreach (FileEntry fe in serverList.files)
            {
                if (fe.filename == null || fe.filename.Contains("abcd.bytes"))
                    continue;
                // A file missing from the local list is new. A local entry with the same name but
                // a different md5 queues it. For example, local a_1.zip md5 A against server md5 B
                // queues a_1.zip, while a matching md5 skips it.
                bool newFile = true;
                if (localFLCList != null && localFLCList.files != null && localFLCList.files.Length > 0)
                {
                    foreach (FileEntry local_fe in localFLCList.files)
                    {
                        if (local_fe.filename == fe.filename)
                        {
                            newFile = false;
                            if (local_fe.md5 != fe.md5)
                            {
                                downFileList.Add(fe);
                                totalSize += fe.size;
                                break;
                            }
                        }
                    }
                }
                if (newFile)
                {
                    downFileList.Add(fe);
                    totalSize += fe.size;
                }
            }
        }
        // The total is announced through event 101205 only when something needs downloading.
        if (totalSize > 0)
        {
            GlobalED.Singleton.ED.dispatchEvent(101205, totalSize);
        }
        // Files are ordered by the integer left after removing "a_" and ".zip", so a_2.zip (2)
        // comes before a_10.zip (10). Every queued name must reduce to an integer this way for
        // Convert.ToInt32.
        downFileList.Sort(delegate (FileEntry vale1, FileEntry vale2) { 
            int mtem_vale1 =Convert.ToInt32(vale1.filename.Replace("a_", string.Empty).Replace(".zip", string.Empty));
            int mtem_vale2 =Convert.ToInt32(vale2.filename.Replace("a_", string.Empty).Replace(".zip", string.Empty));
            return mtem_vale1 - mtem_vale2;
        });
        FileEntryDownLoader.Singleton.startDownLoad(serverList, downFileList);
    }

    private void onFileListFailedConfirm()
    {
        startDownloadFileList();
    }

    /// <summary>
    /// Failure and timeout retry immediately, with no popup.
    /// </summary>
    private void onFileListFailed()
    {
        Logger.err("文件列表下载失败");
        startDownloadFileList();
    }

    private void onFileListTimeout()
    {
        Logger.err("文件列表下载超时");
        startDownloadFileList();
    }
}
