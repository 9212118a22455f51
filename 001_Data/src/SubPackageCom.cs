using System.Collections.Generic;
using UnityEngine.Events;

class SubPackageCom : SingletonTemplate<SubPackageCom>
{
    List<FileEntry> needdownloadList;
    public DLSubpackageStatus curStatus = DLSubpackageStatus.empty;

    public bool checkSubPackage(bool addloading = true)
    {
        // With addloading false a running download does not block the check, so the result only
        // says whether any size remains.
        if (addloading && curStatus == DLSubpackageStatus.downLoadIng)
        {
            return false;
        };
        int allsize = getSubPackageSize();
        return allsize > 0;
    }


    int getSubPackageSize()
    {
        int allsize = 0;
        List<FileEntry> list = getNeedDownList();
        allsize = SingletonTemplate<DownLoadSubPackage>.Singleton.getFileListSize(list);
        return allsize;
    }

    public bool ToDownLoadSubpackageWithTip(bool needErrTip = true)
    {
        if (curStatus == DLSubpackageStatus.downLoadIng)
        {
            if (needErrTip)
            {
                SingletonEx<CommonCtr>.Singleton.view.AddNotify(19801207, 2, true);
            }
            return false;
        };
        int allsize = getSubPackageSize();
        if (allsize == 0)
        {
            if (needErrTip)
            {
                SingletonEx<CommonCtr>.Singleton.view.AddNotify(19801208, 2, true);
            }
            return false;
        }

        // The size shown is allsize / 1024 in integer division, so anything under 1024 shows as 0.
        SingletonEx<CommonCtr>.Singleton.ShowThirdView<string>(BeanFactory.getLanguageContent(19801205), string.Format(BeanFactory.getLanguageContent(19801206), allsize / 1024),
        PopupBtnType.SingleBtn, null, () =>
        {
            ToDownLoadSubpackage();
        }, null, null, null);
        return true;
    }

    public void ToDownLoadSubpackage()
    {
        if (curStatus == DLSubpackageStatus.downLoadIng)
        {
            Logger.err("下载中，不重复下载分包");
            return;
        };
        List<FileEntry> list = getNeedDownList();
        int allsize = SingletonTemplate<DownLoadSubPackage>.Singleton.getFileListSize(list);
        if (allsize > 0)
        {
            SingletonTemplate<DownLoadInBackground>.Singleton.startDownLoadRes(list, callback);
        }
    }

    private void callback(DLSubpackageStatus status)
    {
        // Only a change of status refreshes the cached list and raises onDownLoadStatusChange; on
        // complete the asset manager also gets the list of downloaded file names.
        if (curStatus != status)
        {
            curStatus = status;
            updateNeedDownList();
            GlobalED.dispatchEvent(EventId.onDownLoadStatusChange, curStatus);
            if (curStatus == DLSubpackageStatus.complete)
            {
                AssetManager.refreshSubpackage(SingletonTemplate<DownLoadInBackground>.Singleton.downLoadFileNameList);
            }
        }
    }

    List<FileEntry> getNeedDownList()
    {
        if (needdownloadList == null)
        {
            updateNeedDownList();
        }
        return needdownloadList;
    }

    void updateNeedDownList()
    {
        needdownloadList= SingletonTemplate<DownLoadSubPackage>.Singleton.getNeedDownFile();
    }

    /// <returns>是否提示下载分包</returns>
    public bool tipDownLoadWhenOpenView()
    {
        bool isTipDown = false;
        //新手引导时候  不提示分包
        if(SingletonEx<GuideCtr>.Singleton.isGuideOpen)
        {
            return false;
        } 

        string key = SingletonEx<DataMgr>.Singleton.user.userId + "_" + "SubpackageViewTip";
        string preData = string.Empty;
        preData = LocalPlayerPrefs.GetString(key, preData);
        // The stored value is today's date as yyyy-MM-dd, so the prompt is tried once a day at
        // most. The date is saved only if the popup actually opened. A day with nothing to
        // download, or with a download already running, leaves it unsaved, so later calls try
        // again.
        string date = ToolsEx.coverttoDatetime(TimeUtils.currentMilliseconds(false).ToString()).ToString("yyyy-MM-dd");
        if (string.IsNullOrEmpty(preData) || preData != date)
        {
            isTipDown = ToDownLoadSubpackageWithTip(false);
            if (isTipDown)
            {
                LocalPlayerPrefs.SetString(key, date);
            }
        }
        return isTipDown;
    }

    public void DownLoadWhenSatisfyWifeandForces()
    {
        // ReachableViaLocalAreaNetwork means Wi-Fi or cable, so mobile-data connections never
        // start the download here.
        if (SingletonEx<DataMgr>.Singleton.user.forces > BeanFactory.getAnythingBean(280).value
            && UnityEngine.Application.internetReachability == UnityEngine.NetworkReachability.ReachableViaLocalAreaNetwork)
        {
            ToDownLoadSubpackage();
        }
    }
}
