/*
 * Fills the description of activity 4 when the component starts. The text is a start-to-end period
 * line followed by fixed language entries under white headings. The text bounds are then refitted
 * and the scroll relaid, keeping its current offset.
 */
using System;
using Message;
using Data.Beans;
using UnityEngine;
using UnityEngine.UI;

public class UnionSiegeComp : ComponentEx
{
    public Text ui_UnionSiegeTip;
    public Text ui_UnionSiegeActivityDes;
    public UIScrollRectEx ui_UnionSiegeScroll;

    public void DoStart(GameObject go)
    {
        AutoSetGoProperty<UnionSiegeComp>(this, go);
    }

    public override void origin_Start(params object[] param)
    {
        base.origin_Start(param);
        t_activityBean tempBean = BeanFactory.getActivityBean(4);
        Activity activityBean = SingletonEx<DataMgr>.Singleton.activityDic[4];
        // The start time is the activity's endTime minus the configured number of days at
        // 86,400,000 ms per day; 3 days gives 259,200,000 ms earlier.
        long startTime = activityBean.endTime - Convert.ToInt64(tempBean.endTime) * 24 * 60 * 60 * 1000;
        ui_UnionSiegeTip.text = BeanFactory.getLanguageContent(19818011);
        ui_UnionSiegeActivityDes.text = "<color=white>" + BeanFactory.getLanguageContent(19818001) + "</color>" + "\n" + ToolsEx.coverttoDatetimeZoneStr(startTime, activityBean.endTime) + "\n<color=white>" + BeanFactory.getLanguageContent(19818002) + "</color>" + "\n" + BeanFactory.getLanguageContent(19818012) + "\n<color=white>" + BeanFactory.getLanguageContent(19818003) + "</color>" + "\n" + BeanFactory.getLanguageContent(19818013) + "\n<color=white>" + BeanFactory.getLanguageContent(19818004) + "</color>" + "\n" + BeanFactory.getLanguageContent(19818014) + "\n" + BeanFactory.getLanguageContent(19818015);
        ZUITools.FixTextBoundsToItsContent(ui_UnionSiegeActivityDes, false, true);
        var ps = ui_UnionSiegeScroll.GetOffset();
        ui_UnionSiegeScroll.ReListChildern();
        ui_UnionSiegeScroll.Reposition(true, true);
        ui_UnionSiegeScroll.GotoOffset(ps);
    }
}
