/*
 * Sets one log-date heading row's text from the string passed to DoStart.
 */
using UnityEngine;
using Message;
using Data.Beans;
using UnityEngine.UI;

//军团消息显示日志
public class UnionLogDayCellComponent : ComponentEx
{
    public Text ui_LogDayTxt;//日志时间

    public void DoStart(GameObject go, string str)
    {        
        AutoSetGoProperty(this, go);
        ui_LogDayTxt.text = str;
    }
}
