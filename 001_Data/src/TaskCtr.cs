/*
 * Holds the task view and a lazily created TaskViewModel; refreshCurTask stores a newly picked
 * task index and asks the view to redraw its info and selection.
 */
using UnityEngine;
using Data.Beans;
using Message;
using DG.Tweening;

public class TaskCtr : Controller<TaskCtr>
{
    public TaskView view;

    private TaskViewModel _model;

    public TaskViewModel Model
    {
        get
        {
            if (_model == null)
            {
                _model = new TaskViewModel();
            }
            return _model;
        }
        set { _model = value; }
    }

    public void refreshCurTask(int curTaskIndex)
    {
        //相同的时候就不刷新了
        if (curTaskIndex == SingletonEx<TaskCtr>.Singleton.Model.curTaskIdx)
        {
            return;
        }
        if (view != null)
        {
            //更新主模型数据  保证其他model类能操作当前数据
            SingletonEx<TaskCtr>.Singleton.Model.curTaskIdx = curTaskIndex;
            view.displayTaskInfo(SingletonEx<TaskCtr>.Singleton.Model.curTaskIdx);
            view.displayCurTask(SingletonEx<TaskCtr>.Singleton.Model.curTaskIdx);
        }
    }

}
