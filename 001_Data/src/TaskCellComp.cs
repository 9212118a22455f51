/*
 * One row of the task list. DoStart shows the task name and finished mark and wires the row button
 * so a click tells TaskCtr this row's index. refreshCitySelectStatus swaps the background sprite
 * and text colour for the selected or unselected look.
 */
using UnityEngine;
using UnityEngine.UI;
using Data.Beans;
using Message;

public class TaskCellComp:ComponentEx
{
    //背景icon 
    public Image ui_TaskCellBg;
    //完成的icon
    public Transform ui_FinishCellIcon;
    //标题 点击任务播放语音
    public Text ui_TaskCellNameText;

    int curTaskIndex;

    public void DoStart(GameObject go, int taskIdx, TaskInfo taskIno)
    {
        AutoSetGoProperty(this, go);
        t_taskBean task = BeanFactory.getTaskBean(taskIno.taskId);
        curTaskIndex = taskIdx;
        ui_TaskCellNameText.text = task.name;
        // Removing before adding keeps a reused row from registering selectTask twice.
        go.GetComponent<Button>().onClick.RemoveListener(selectTask);
        go.GetComponent<Button>().onClick.AddListener(selectTask);

        if (taskIno.isFinished)
        {
            ui_FinishCellIcon.gameObject.SetActive(true);
        }
        else
        {
            ui_FinishCellIcon.gameObject.SetActive(false);
        }
    }

    void selectTask()
    {
        // This passes the index stored at the last DoStart, so it stays tied to that position in
        // the task list.
        SingletonEx<TaskCtr>.Singleton.refreshCurTask(curTaskIndex);
    }

    public void refreshCitySelectStatus(bool isSelect)
    {
        if (isSelect)
        {
            SingletonTemplate<Res>.Singleton.SetImageSprite(ui_TaskCellBg, "renwu_xuanzhongbeijing");
            ui_TaskCellNameText.color = Color.white;
        }
        else
        {
            SingletonTemplate<Res>.Singleton.SetImageSprite(ui_TaskCellBg, "ditu_xuanxiang");
            ui_TaskCellNameText.color = ColorEx.blueNormal;
        }
    }

}
