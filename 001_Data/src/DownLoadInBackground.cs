/*
 * Downloads a caller-supplied list of AB package files one at a time from the subpackage server.
 * Each file is checked against its MD5 and saved under GameConfig.BinFilePath. Each success
 * removes the head entry, records it through SubPackageFileListConfigDownLocal and issues the next
 * request from the callback. Failed requests, timeouts, save failures and MD5 mismatches add to
 * one shared counter and retry the same head entry; the third one ends the run with err. The
 * caller's callback gets downLoadIng once at the start, then complete or err, after which it is
 * dropped.
 */
using UnityEngine;
using UnityEngine.Events;
using System.Collections.Generic;
using System.IO;


//后台下载 的文件列表是从 下载的地图资源ab包解压出来的资源文件列表
public class DownLoadInBackground : SingletonTemplate<DownLoadInBackground>       //下载列表中的资源 主要用于启动地图进入游戏场景时的后台下载
{
    float mResTimeout = 12000;     //每个ab包下载的超时时间
    /// <summary>
    /// Counts failures across the whole list rather than per file, and is reset only in
    /// startDownLoadRes. Three failures spread over different files therefore also end the run.
    /// </summary>
    int CurFailNum;
    /// <summary>
    /// Holds the caller's own list object, so removing finished entries shrinks the caller's list
    /// as well.
    /// </summary>
    List<FileEntry> needdownloadList;              //待下载 AB包 列表
    UnityAction<DLSubpackageStatus> downLoadSuc;
    /// <summary>
    /// Filled only with names unpacked from .zip packages; plain files are not added.
    /// </summary>
    public List<string> downLoadFileNameList;     //下载完成的资源列表

    /// <summary>
    /// A null list reports err at once. Otherwise all state is reset before the first request, so a
    /// new call abandons the counters of any earlier run.
    /// </summary>
    public void startDownLoadRes(List<FileEntry> fileList, UnityAction<DLSubpackageStatus> downLoadCallback)
    {
        if (fileList == null)
        {
            if (downLoadCallback != null)
            {
                downLoadCallback(DLSubpackageStatus.err);
            }
            return;
        }
        if (downLoadCallback != null)
        {
            downLoadCallback(DLSubpackageStatus.downLoadIng);
        }
        CurFailNum = 0;
        needdownloadList = fileList;
        downLoadSuc = downLoadCallback;
        downLoadFileNameList = new List<string>();
        StartDownloadNextResFile();
    }

    void StartDownloadNextResFile()
    {
        // The empty-list test runs first, so finishing the last file reports complete even if
        // failures were counted along the way.
        if (needdownloadList.Count == 0)
        {
            callBack(DLSubpackageStatus.complete);
            return;
        }
        // Every increment of CurFailNum is followed by this check, so the count stops at exactly
        // 3.
        if (CurFailNum == 3)
        {
            callBack(DLSubpackageStatus.err);
            return;
        }
        // Example: server base + PlatformDesc + "/a_1.zip" for a head entry named "a_1.zip".
        var url = ServerList.Singleton.getSubPackageServer() + GameConfig.PlatformDesc + "/" + needdownloadList[0].filename;
        
        WWWLoaderURL.Singleton.addRequest(url, mResTimeout, OnFileAbCmp, OnResTimeOutCallBack, OnResFailCallBack,"_UpdateRes");
    }

    void OnFileAbCmp(WWW www)
    {
        if (www == null || www.isDone == false || needdownloadList.Count == 0)
        {
            Logger.err("FileAB下载失败:" + (www != null ? www.url : "null"));
            CurFailNum++;
            StartDownloadNextResFile();
            return;
        }
        // Server URL entries are reset after a response arrives, before the MD5 check.
        ServerUrlEntry.resetAll(ServerList.Singleton.SubPackageServer);

        string abmd5 = ToolsExEVDATO.getMd5(www.bytes);
        // On a mismatch the entry stays at the head, so the same file is requested again.
        if (abmd5 != needdownloadList[0].md5)
        {
            CurFailNum++;
        }
        else
        {
            string filename = GameConfig.BinFilePath + "/" + needdownloadList[0].filename;
            bool issavefile = SaveABFile(filename, www.bytes);   //将下载下来的子分包文件保存起来
            if (!issavefile)
            {
                OnResFailCallBack();
                return;
            }
            Debug.LogWarning("下载成功:" + needdownloadList[0].filename);            
            // The local record is written before the entry is removed, so a later run's comparison
            // treats this file as already present.
            SubPackageFileListConfigDownLocal.Write(needdownloadList[0]);       //每次下载成功之后就写入一次子分包资源列表的部分内容 无所谓反正下载时重新下载最后一次的资源
            needdownloadList.RemoveAt(0);
        }
        StartDownloadNextResFile();
    }

    /// <summary>
    /// A .zip is unpacked with ABFileComboTool and each entry is written beside it. An empty
    /// package, or any entry not ending in .png, .jpg, .wmf or .bytes, returns false; entries
    /// already written stay on disk. Other files are written as they are, replacing any existing
    /// copy.
    /// </summary>
    bool SaveABFile(string filename, byte[] content)
    {
        if (filename.EndsWith(".zip"))
        {
            ABFileComboTool tool = new ABFileComboTool(content);
            List<TempABFile> abfilelist = tool.ReadAllABFile();
            if (abfilelist.Count == 0)
            {
                return false;
            }
            foreach (var item in abfilelist)
            {
                string tempname = Path.GetFileName(filename);
                // Example: ".../a_3.zip" with entry "icon.png" gives ".../icon.png".
                string savePath = filename.Replace(tempname, item.name);

                if (savePath.EndsWith(".png") || savePath.EndsWith(".jpg") || savePath.EndsWith(".wmf") || savePath.EndsWith(".bytes"))
                {
                    if (System.IO.File.Exists(savePath))
                    {
                        System.IO.File.Delete(savePath);
                    }
                    System.IO.File.WriteAllBytes(savePath, item.data);
                    downLoadFileNameList.add(item.name);
                }
                else
                {
                    return false;
                }
            }
        }
        else
        {
            if (System.IO.File.Exists(filename))
            {
                System.IO.File.Delete(filename);
            }
            using (System.IO.FileStream fs = new System.IO.FileStream(filename, System.IO.FileMode.Create, System.IO.FileAccess.Write))
            {
                fs.Write(content, 0, content.Length);
                fs.Flush();
                fs.Close();
        }
        }
        return true;

    }

    /// <summary>
    /// Reads needdownloadList[0], so it relies on the list still holding the entry that was being
    /// fetched.
    /// </summary>
    void OnResTimeOutCallBack()
    {
        Logger.err("AB file下载超时, filename:" + needdownloadList[0].filename);

        CurFailNum++;
        StartDownloadNextResFile();
    }

    void OnResFailCallBack()
    {
        Logger.err("AB file下载失败, filename:" + needdownloadList[0].filename);
        CurFailNum++;
        StartDownloadNextResFile();
    }

    /// <summary>
    /// After err or complete the callback is cleared, so later status calls do not reach the
    /// caller.
    /// </summary>
    void callBack(DLSubpackageStatus status)
    {
        if (downLoadSuc != null)
        {
            downLoadSuc(status);
        }
        if (status == DLSubpackageStatus.err || status == DLSubpackageStatus.complete)
        {
            downLoadSuc = null;
        }
    }
}
