/*
 * Shared task state: the task list and the index of the selected task.
 */
using System.Collections.Generic;
using Message;
using UnityEngine;

public class TaskViewModel
{
    //当前选择的任务下标
    public int curTaskIdx;
    public List<TaskInfo> taskList;
}
