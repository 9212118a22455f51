/*
 * Builds the rank-sorted list of activity beans shown as tabs, using DataMgr's activity
 * dictionary, and tells whether an activity id counts as recharge. ActivityTipDic holds a tip
 * value per activity, which ActivityView reads to set the tab red dots.
 */
using System.Collections.Generic;
using UnityEngine;
using Message;
using System;
using Data.Containers;
using Data.Beans;
public class ActivityModel
{
    public ResRank rankInfo;
    public Dictionary<int, AwardInfo> qiandaoAwardDic;
    public Dictionary<int, int> ActivityTipDic;

    public ActivityModel()
    {
        ActivityTipDic = new Dictionary<int, int>();
    }

    public List<t_activityBean> getAllTitleBeans()
    {
        List<t_activityBean> list = new List<t_activityBean>();
        // Keys with no bean are dropped, and WEIWANG2 never gets a tab of its own. The bean for id
        // 14 is appended after the loop whether or not 14 is a key.
        foreach (int i in SingletonEx<DataMgr>.Singleton.activityDic.Keys)
        {
            t_activityBean aBean = BeanFactory.getActivityBean(i);
            if (aBean != null)
            {
                if (i == (int)Activity_Id.WEIWANG2)
                {
                    continue;
                }
                list.Add(aBean);
            }
        }

        t_activityBean aBean13 = BeanFactory.getActivityBean(14);
        if (aBean13 != null)
        {
            list.Add(aBean13);
        }

        // Sorts by ascending rank, so the lowest rank comes first and becomes ActivityView's
        // default tab.
        list.Sort((a, b) =>
        {
            return a.rank.CompareTo(b.rank);
        });
        return list;
    }

    public static bool isRecharge(int activityId)
    {
        switch (activityId)
        {
            case (int)Activity_Id.MONTH:
            case 8:
            case 10:
            case 12:
            case (int)Activity_Id.CUMULATIVE:
                return true;
        }
        return false;
    }
}
