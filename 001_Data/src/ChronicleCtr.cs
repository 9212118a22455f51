/*
 * Holds the state and entry points for the chronicle screen. ChronicleModel keeps the server
 * response and the selected title index. ChronicleCtr forwards selection, detail-open and
 * detail-close requests to its ChronicleView, but only when that view and its root object exist.
 * The view sets the view field when it loads, so calls made earlier do nothing. getTaskStatus
 * folds a GalaxyInfo's over, finished and reward flags into one UITaskStatus, which the view uses
 * to pick the row to scroll to.
 */
using Message;
using System.Collections.Generic;
using UnityEngine;

public class ChronicleModel
{
    public ResCheckChronicle res = null;

    //当前选中的编年史的索引
    public int curChronicleIdx = 0;
}

public class ChronicleCtr : Controller<ChronicleCtr>
{

    public ChronicleView view;
    private ChronicleModel _model;

    /// <summary>
    /// Created lazily, so reading Model returns a fresh model unless null was assigned through the
    /// setter.
    /// </summary>
    public new ChronicleModel Model
    {
        get
        {
            if (_model == null)
            {
                _model = new ChronicleModel();
            }
            return _model;
        }
        set
        {
            _model = value;
        }
    }

    //详情显示，倒计时，解锁时间等
    public void refreshView()
    {
        if (view != null && view.RootObject != null)
        {
            view.refreshView();
        }
    }

    //刷新当前选中的数据
    public void refreshCurChronicle(List<GalaxyInfo> infoList)
    {
        if (view != null && view.RootObject != null)
        {
            view.refreshView();
        }
    }

    public void selectCurChronicle(int curIndex, ChronicleType chronicleType, int starId)
    {
        // Clicking the title that is already selected returns early with no redraw. The new index
        // is stored only when a view exists, so without a view the selection is not remembered.
        if (curIndex == SingletonEx<ChronicleCtr>.Singleton.Model.curChronicleIdx)
        {
            return;
        }


        if (view != null && view.RootObject != null)
        {
            SingletonEx<ChronicleCtr>.Singleton.Model.curChronicleIdx = curIndex;
            view.displayCurChronicle(SingletonEx<ChronicleCtr>.Singleton.Model.curChronicleIdx);
            view.displayChronicleInfoList(SingletonEx<ChronicleCtr>.Singleton.Model.curChronicleIdx, chronicleType, starId);
        }
    }

    public UITaskStatus getTaskStatus(GalaxyInfo info)
    {
        // Example: isOver true, isFinished true and isGetReward false gives OverFinishUnget. When
        // isOver is false the result is Unover, whatever the other flags are.
        UITaskStatus status = UITaskStatus.Invalid;
        if (info.isOver)//isover标识只能用来判断任务是否超时，因为任务超时的时候，没有定的标识
        {
            if (info.baseInfo.isFinished)
            {
                if (info.isGetReward)
                {
                    status = UITaskStatus.OverFinishGet;
                }
                else
                {
                    status = UITaskStatus.OverFinishUnget;
                }
            }
            else
            {
                status = UITaskStatus.OverUnfinish;
            }
        }
        else
        {
            status = UITaskStatus.Unover;
        }

        return status;
    }

    public void onClickChronicleInfo(object param)
    {
        if (view != null && view.RootObject != null)
        {
            view.displayChronicleInfo(param);
        }
    }

    public void onCloseChronicleInfo()
    {
        if (view != null && view.RootObject != null)
        {
            view.onCloseInfo();
        }
    }
}
