/*
 * Fetches the subpackage file list JSON from the subpackage server, making up to three attempts,
 * and keeps the parsed FileListConfig for later queries. The caller's callback hears complete or
 * err once and is then cleared. getNeedDownFile compares the kept list with the local record from
 * SubPackageFileListConfigDownLocal and returns new or changed entries ordered by number.
 * getFileListSize totals their sizes.
 */
using UnityEngine;
using UnityEngine.Events;
using System;
using System.Collections.Generic;

public class DownLoadSubPackage : SingletonTemplate<DownLoadSubPackage>
{
    float mFileListTimeout = 5;     //文件获取的超时时间
    int curFailNum = 0;             //当前分包文件下载 失败的次数
    UnityAction<DLSubpackageStatus> downLoadSuc;

    /// <summary>
    /// Stays null until a list parses, and getNeedDownFile returns an empty list until then.
    /// </summary>
    FileListConfig fileListConfig;      //分包 资源文件列表

    /// <summary>
    /// Set on each attempt and used only to log how long the list took to arrive.
    /// </summary>
    public float beginDownloadTime;
    /// <summary>
    /// 从网站上下载 子包文件列表
    /// </summary>
    /// <returns></returns>
    public void StarDownLoadSubpackageFileList(UnityAction<DLSubpackageStatus> cb)
    {
        // Resetting the counter here gives each call a fresh three attempts.
        curFailNum = 0;
        downLoadSuc = cb;
        DownLoadSubpackageFileList();
    }

    void DownLoadSubpackageFileList()
    {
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

        // Example: subpackage server base + PlatformDesc + "/SubPackageFileList.json".
        string serverfileListUrl = slist.getSubPackageServer() + GameConfig.PlatformDesc+"/SubPackageFileList.json";
        if (string.IsNullOrEmpty(serverfileListUrl))
        {
            callBack(DLSubpackageStatus.err);
            return;
        }
        beginDownloadTime = Time.realtimeSinceStartup;
        Logger.dbg("BeginDownTime:"+beginDownloadTime + " ->下载分包文件列表：" + serverfileListUrl);
        WWWLoaderURL.Singleton.addRequest(serverfileListUrl, mFileListTimeout, onFileListSuccess, onFileListTimeout, onFileListFailed, string.Empty);
    }

    void onFileListSuccess(WWW www)
    {
        string subpfileListStr = System.Text.Encoding.UTF8.GetString(www.bytes);
       
        Logger.dbg("CostTime:" + (Time.realtimeSinceStartup - beginDownloadTime) + "->subpackage json:" + subpfileListStr);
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
        // Only the list is stored here. Selecting and downloading files is left to the caller,
        // through getNeedDownFile.
        callBack(DLSubpackageStatus.complete);
    }

    void onFileListFailedConfirm()
    {
        // Server URL entries are reset before the failure is counted and the request is retried.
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

    void callBack(DLSubpackageStatus status)
    {
        if (downLoadSuc != null)
        {
            downLoadSuc(status);
        }
        // After err or complete the callback is cleared, so later calls do not reach the caller.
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

        FileListConfig localFileList = SubPackageFileListConfigDownLocal.Read();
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

        
        fileList.Sort(((vale1, vale2) =>            //取出来就是应该下载的资源 排序 按照文件的名字  文件的名字即是前缀
        {
            // Names like "a_12.zip" reduce to 12, so the order is numeric (a_2 before a_10). Other
            // name forms make Convert.ToInt32 throw FormatException.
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
}
