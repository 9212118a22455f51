/*
 * Downloads the current server's map resources. It first fetches the map's file-list JSON, then
 * compares it with the locally recorded map list to pick entries whose name or MD5 is new, sorts
 * them by number and downloads them one by one. Each file is MD5-checked, saved under
 * GameConfig.BinFilePath (zip packages unpacked), and recorded through
 * MapResFileListConfigDownLocal before the next request. The list stage and the file stage keep
 * separate failure counters, and each stage reports err on its third failure. Status goes to
 * downLoadSuc, and size-weighted progress goes to onProgressCb, never below 0.05.
 */
using UnityEngine;
using UnityEngine.Events;
using System;
using System.Collections.Generic;
using System.IO;

public class DownLoadMapRes : SingletonTemplate<DownLoadMapRes>
{
    float mFileListTimeout = 5; //文件获取的超时时间
    float mResTimeout = 12000;     //每个ab包下载的超时时间
    /// <summary>
    /// Counts failures only while fetching the file list. CurFailNum below is a separate field for
    /// the per-file stage.
    /// </summary>
    int curFailNum = 0;         //当前分包文件下载 失败的次数
    UnityAction<DLSubpackageStatus> downLoadSuc;
    /// <summary>
    /// Receives a 0 to 1 fraction.
    /// </summary>
    UnityAction<float> onProgressCb;

    FileListConfig fileListConfig;        //地图 资源文件列表
    int CurFailNum;
    List<FileEntry> needdownloadList;      //待下载 AB包 列表
    public List<string> downLoadFileNameList;     //下载完成的资源列表
    /// <summary>
    /// Sum of the sizes of the files chosen for download. It is the divisor in onProgress.
    /// </summary>
    int totalSize;
    /// <summary>
    /// Sum of the sizes of files already saved in this run.
    /// </summary>
    int DownSize;

    /// <summary>
    /// 从网站上下载 子包文件列表
    /// </summary>
    /// <returns></returns>
    public void StarDownLoadMapResFileList(UnityAction<DLSubpackageStatus> cb, UnityAction<float> onProgress)
    {
        // Resetting the list-stage counter here gives each call a fresh three attempts.
        curFailNum = 0;
        downLoadSuc = cb;
        onProgressCb = onProgress;
        DownLoadSubpackageFileList();
    }

    /// <summary>
    /// 检查地图资源是否需要下载
    /// </summary>
    /// <returns></returns>
    public bool checkMapRes()
    {
        // Returns true when the current server's map must be downloaded. Missing map info means
        // there is nothing to download.
        ServerMapConfigData mapInfo = ServerList.CurrentServer.map;
        if (mapInfo == null || string.IsNullOrEmpty(mapInfo.mapName) || string.IsNullOrEmpty(mapInfo.mapRes) || string.IsNullOrEmpty(mapInfo.mapFileList))
        {
            return false;       //  地图ab包的名字为空 不需要下载
        }
        string curmapName = BeanFactory.getAnythingBean(290).text;
        string currmapRes = BeanFactory.getAnythingBean(291).text;
        // The map name and resource recorded in the two config beans are compared with the
        // server's. A full match means the map is already in use and needs no download.
        if (curmapName == mapInfo.mapName && currmapRes == mapInfo.mapRes)    //只对比当前地图 如果当前地图已经下载 则不下载
        { 
            return false;       
        }

        // If the map file cannot be resolved locally, a download is needed.
        string fullPath = IOTools.getResPath(mapInfo.mapName);
        if (string.IsNullOrEmpty(fullPath))
        {
            return true;       
        }

        // Example: mapRes "forest" is looked up as "s_forest" plus IOTools.abSuffix.
        fullPath = IOTools.getResPath("s_" + mapInfo.mapRes + IOTools.abSuffix);
        if (string.IsNullOrEmpty(fullPath))
        {
            return true;       
        }
        return false;
    }

    void DownLoadSubpackageFileList()
    {
        // A count of three or more ends the list stage with err.
        if (curFailNum >= 3)
        {
            callBack(DLSubpackageStatus.err);
            return;
        }

        ServerList slist = ServerList.Singleton;
        // When tryAll reports true for the subpackage servers, the entries are reset and the
        // attempt counts as a failure.
        if (ServerUrlEntry.tryAll(slist.SubPackageServer))
        {
            onFileListFailedConfirm();
            return;
        }

        // Example: map server base + PlatformDesc + "/" + mapFileList + ".json".
        string serverfileListUrl = slist.getMapServer() + GameConfig.PlatformDesc + "/" + ServerList.CurrentServer.map.mapFileList+".json";
        if (string.IsNullOrEmpty(serverfileListUrl))
        {
            callBack(DLSubpackageStatus.err);
            return;
        }

        Logger.dbg("下载地图文件列表：" + serverfileListUrl);

        // downLoadIng is sent on every attempt, so retries make the caller see it again.
        callBack(DLSubpackageStatus.downLoadIng);
        WWWLoaderURL.Singleton.addRequest(serverfileListUrl, mFileListTimeout, onFileListSuccess, onFileListTimeout, onFileListFailed, onFileListProgress, "_UpdateRes");
    }

    void onFileListSuccess(WWW www)
    {
        string subpfileListStr = System.Text.Encoding.UTF8.GetString(www.bytes);
        Logger.dbg("mapRes fileList json:" + subpfileListStr);
        // An empty body reports err with no retry, while a list that fails to parse goes through
        // the retry path.
        if (string.IsNullOrEmpty(subpfileListStr))
        {
            callBack(DLSubpackageStatus.err);
            return;
        }

        ServerUrlEntry.resetAll(ServerList.Singleton.SubPackageServer);

        fileListConfig = FileListConfig.load(subpfileListStr);
        if (fileListConfig == null)
        {
            Logger.err("文件列表已经损坏,请从新下载!");
            onFileListFailedConfirm();
            return;
        }
        // The parsed list goes straight into the file stage, which resets its own counters.
        startDownLoadRes(getNeedDownFile());
    }

    void onFileListFailedConfirm()
    {
        ServerUrlEntry.resetAll(ServerList.Singleton.SubPackageServer);
        curFailNum++;
        DownLoadSubpackageFileList();
    }

    void onFileListFailed()
    {
        Logger.err("文件列表下载失败");

        curFailNum++;
        DownLoadSubpackageFileList();
    }

    void onFileListTimeout()
    {
        Logger.err("文件列表下载超时");

        curFailNum++;
        DownLoadSubpackageFileList();
    }

    /// <summary>
    /// The list download reports a fixed 0.05 whatever its real progress, and later file progress
    /// is floored to the same value.
    /// </summary>
    void onFileListProgress(float pre)
    {
        if (onProgressCb != null)
        {
            onProgressCb(0.05f);
        }
    }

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


    /// <summary>
    ///  根据本地存储的分包清单和服务器端子分包清单。 读取出所有需要下载的资源 
    ///  配置文件格式
    ///  "url":"http://192.168.3.21/camp/assets/subpackage/windows/a_1.zip",
    ///  "md5":"52400dfe476ba4c727cfabf0a68c71ba",
    ///  "size":44
    /// </summary>
    /// <returns></returns>
    public List<FileEntry> getNeedDownFile()
    {
        List<FileEntry> fileList = new List<FileEntry>();

        FileListConfig localFileList = MapResFileListConfigDownLocal.Read();
        if (fileListConfig != null)
        {
            if (fileListConfig.files != null)
            {
                foreach (var item in fileListConfig.files)     //  对比服务器端子分包清单和本地分包清单中的内容
                {
                    if (item.filename != null)
                    {
                        bool isNeedToDownLoad = true;
                        if (localFileList != null && localFileList.files != null && localFileList.files.Length > 0)
                        {
                            foreach (var item1 in localFileList.files)
                            {
                                if (item1.filename == item.filename && item1.md5 == item.md5)
                                {
                                    isNeedToDownLoad = false;
                                    break;
                                }
                            }
                        }
                        if (isNeedToDownLoad)
                        {
                            fileList.Add(item);
                        }
                    }
                }
            }
        }
        
        fileList.Sort(((vale1, vale2) =>         //取出来就是应该下载的资源 排序 按照文件的名字  文件的名字即是前缀
        {
            // Names like "a_12.zip" reduce to 12, so a_2 sorts before a_10. A name of any other
            // form makes Convert.ToInt32 throw FormatException.
            int v1 = Convert.ToInt32(vale1.filename.Replace("a_", string.Empty).Replace(".zip", string.Empty));
            int v2 = Convert.ToInt32(vale2.filename.Replace("a_", string.Empty).Replace(".zip", string.Empty));
            return v1 - v2;
        }));

        return fileList;
    }

    /// <summary>
    /// 计算分包列表的大小
    /// </summary>
    /// <param name="list"></param>
    /// <returns></returns>
    public int getFileListSize(List<FileEntry> list)
    {
        int totalSize = 0;
        if (list != null)
        {
            foreach (var item in list)
            {
                totalSize += item.size;
            }
        }
        return totalSize;
    }

    /// <summary>
    /// Resets progress and the file-stage counter. A null list or a total size of 0 reports
    /// complete at once, so a list whose entries all have size 0 is skipped entirely.
    /// </summary>
    public void startDownLoadRes(List<FileEntry> fileList)        //下载子分包资源
    {
        downLoadFileNameList = new List<string>();

        totalSize = getFileListSize(fileList);
        DownSize = 0;       //已下载大小
        CurFailNum = 0;

        if (fileList == null || totalSize == 0)    //可下载大小为0 无所谓子分包资源文件这步骤就算完成了
        {
            callBack(DLSubpackageStatus.complete);
            return;
        }

        callBack(DLSubpackageStatus.downLoadIng);
        // Holds the caller's list object, so finished entries are removed from that list.
        needdownloadList = fileList;
        StartDownloadNextResFile();
    }

    void StartDownloadNextResFile()
    {
        // The empty-list test comes first, so completing the last file outranks any failures
        // counted earlier.
        if (needdownloadList.Count == 0)
        {
            callBack(DLSubpackageStatus.complete);
            return;
        }
        if (CurFailNum == 3)
        {
            callBack(DLSubpackageStatus.err);
            return;
        }
        // Files come from the map server, with names such as "a_1.zip" appended after
        // PlatformDesc.
        var url = ServerList.Singleton.getMapServer() + GameConfig.PlatformDesc + "/" + needdownloadList[0].filename;
        
        WWWLoaderURL.Singleton.addRequest(url, mResTimeout, OnFileAbCmp, OnResTimeOutCallBack, OnResFailCallBack, onProgress, "_UpdateRes");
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
        ServerUrlEntry.resetAll(ServerList.Singleton.MapServer);

        string abmd5 = ToolsExEVDATO.getMd5(www.bytes);   //长期失败很有可能是这里出错 即可能是服务器上的子分包文件发生了改变 或是下载服务器中发生了错误
        // On a mismatch the entry stays at the head, so the same file is fetched again. This adds
        // to the same count that ends the run at three.
        if (abmd5 != needdownloadList[0].md5)
        {
            CurFailNum++;
        }
        else
        {
            string filename = GameConfig.BinFilePath + "/" + needdownloadList[0].filename;		          
            bool issavefile = SaveABFile(filename, www.bytes);   //将下载下来的子分包文件保存起来
            if(!issavefile)
            {
                OnResFailCallBack();
                return;
            }
            // Adds the size from the server list rather than the byte count received, which keeps
            // progress on the same scale as totalSize.
            DownSize += needdownloadList[0].size;     //subpackage的size消息从服务器端获取

            Debug.LogWarning("下载成功:" + needdownloadList[0].filename);
            // Recorded before removal, so a later run's comparison skips this file.
            MapResFileListConfigDownLocal.Write(needdownloadList[0]);       //每次下载成功之后就写入一次子分包资源列表的部分内容 无所谓反正下载时重新下载最后一次的资源
            needdownloadList.RemoveAt(0);
        }
        StartDownloadNextResFile();
    }

    /// <summary>
    /// Unpacks .zip packages with ABFileComboTool and writes each allowed entry (.png, .jpg, .wmf,
    /// .bytes) beside the package; an empty package or any other extension returns false. Other
    /// files are written whole, replacing any existing copy.
    /// </summary>
    bool SaveABFile(string filename, byte[] content)
    {
        if (filename.EndsWith(".zip"))
        {
            ABFileComboTool tool = new ABFileComboTool(content);
            List<TempABFile> abfilelist = tool.ReadAllABFile();
            if(abfilelist.Count == 0)
            {
                return false;
            }
            foreach (var item in abfilelist)
            {
                string tempname = Path.GetFileName(filename);
                // Example: ".../a_3.zip" with entry "map.bytes" gives ".../map.bytes".
                string savePath = filename.Replace(tempname, item.name);
                                
                if(savePath.EndsWith(".png") || savePath.EndsWith(".jpg") || savePath.EndsWith(".wmf") || savePath.EndsWith(".bytes"))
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
    /// Uses the head entry's name, so it relies on the list still holding the file being fetched.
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
    /// Example: totalSize 100, DownSize 40, current file size 20 at progress 0.5 gives (40 + 10) /
    /// 100 = 0.5. totalSize cannot be 0 here because startDownLoadRes returns early in that case.
    /// </summary>
    void onProgress(float progress)     //  即时下载进度 不要轻易改动 看木有bug
    {
        float curSize = needdownloadList[0].size * progress;
        float p = (DownSize + curSize) / totalSize;
        if (onProgressCb != null)
        {
            // The 0.05 floor keeps the bar from dropping below the value shown during the list
            // stage.
            onProgressCb(p<0.05f?0.05f : p);
        }
    }
}
