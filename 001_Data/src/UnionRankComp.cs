/*
 * Builds the description text for ranking activity 3 and refits its scroll view.
 * displayUnionRankView lists up to ten ranked entries. They come from the activity's own rankInfo
 * when it has any, and otherwise from RankCtr's union ranking plus a line for the player's own
 * union. It then adds the activity period, fixed description entries and one line per reward tier
 * from event rank reward 3. origin_Start builds nothing, so displayUnionRankView must be called
 * separately.
 */
using System;
using Message;
using Data.Beans;
using UnityEngine;
using UnityEngine.UI;

public class UnionRankComp : ComponentEx
{
    public Text ui_UnionRankTip;
    public Text ui_UnionRankActivityDes;
    public UIScrollRectEx ui_UnionRankScroll;

    public void DoStart(GameObject go)
    {
        AutoSetGoProperty<UnionRankComp>(this, go);
    }


    public override void origin_Start(params object[] param)
    {
        base.origin_Start(param);
    }

    public void displayUnionRankView()
    {
        Activity activityBean = SingletonEx<DataMgr>.Singleton.activityDic[3];
        string rankStr = string.Empty;
        // Names stored in the activity come first. starId is read at the same index, so it needs
        // an entry for every name up to the tenth.
        if (activityBean.rankInfo.Count > 0)
        {
            for (int i = 0; i < activityBean.rankInfo.Count; i++)
            {
                string unitName = activityBean.rankInfo[i];
                int curRank = i + 1;
                // With 15 names, lines are written for ranks 1 to 10 and the loop ends at the
                // eleventh.
                if (curRank > 10)
                {
                    break;
                }
                t_starDesBean starDesBean = BeanFactory.getStarDesBean(activityBean.starId[i]);
                rankStr += "\n" + curRank + ": " + unitName + " 【" + starDesBean.name + "】";
            }
        }
        else
        {
            for (int i = 0; i < SingletonEx<RankCtr>.Singleton.Model.rankInfo.unionList.Count; i++)
            {
                UnionInfoInRank info = SingletonEx<RankCtr>.Singleton.Model.rankInfo.unionList[i];
                // The loop stops at the first rank above 10, so it lists only the part of
                // unionList before that entry.
                if (info.rank > 10)
                {
                    break;
                }
                t_starDesBean starDesBean = BeanFactory.getStarDesBean(info.starId);
                rankStr += "\n" + info.rank + ": " + info.unionName + " 【" + starDesBean.name + "】";
            }
            UnionInfoInRank curInfo = SingletonEx<RankCtr>.Singleton.Model.rankInfo.myUnionInfo;
            if (SingletonEx<RankCtr>.Singleton.Model.rankInfo.myUnionInfo != null)
            {
                // If the union's rank is above unionList.Count (for example rank 25 with 20
                // entries), entry 10301 is shown in place of the number; otherwise the rank itself
                // is shown.
                if (curInfo.rank > SingletonEx<RankCtr>.Singleton.Model.rankInfo.unionList.Count)
                {
                    rankStr += "\n" + "<color=#ff0707>" + BeanFactory.getLanguageContent(10303) + ": " + BeanFactory.getLanguageContent(10301) + "</color>";
                }
                else
                {
                    rankStr += "\n" + "<color=#ff0707>" + BeanFactory.getLanguageContent(10303) + ": " + curInfo.rank + "</color>";
                }
            }
        }
        // The extra line from entry 10278 is added only when both rank sources are empty.
        if (activityBean.rankInfo.Count <= 0 && SingletonEx<RankCtr>.Singleton.Model.rankInfo.unionList.Count <= 0)
        {
            rankStr += "\n" + "<color=#ff0707>" + BeanFactory.getLanguageContent(10278) + "</color>";
        }

        t_activityBean tempBean = BeanFactory.getActivityBean(3);
        // The configured endTime is counted in days and turned into milliseconds: 7 days gives 7 ×
        // 86,400,000 = 604,800,000 ms before the activity's endTime.
        long startTime = activityBean.endTime - Convert.ToInt64(tempBean.endTime) * 24 * 60 * 60 * 1000;
        ui_UnionRankTip.text = BeanFactory.getLanguageContent(19818011);

        string content = "<color=white>" + BeanFactory.getLanguageContent(19818001) + "</color>" + "\n" + ToolsEx.coverttoDatetimeZoneStr(startTime, activityBean.endTime) + "\n" +
                             "<color=white>" + BeanFactory.getLanguageContent(19818002) + "</color>" + "\n" + BeanFactory.getLanguageContent(19818005) + "\n" + 
                         "<color=white>" + BeanFactory.getLanguageContent(19818006) + "</color>" + rankStr + "\n" + 
                         "<color=white>" + BeanFactory.getLanguageContent(19818003) + "</color>";

        t_event_rank_rewardBean eventRankBean = BeanFactory.getEventRankRewardBean(3);
        if (eventRankBean != null)
        {
            // taskRewards and targets are parallel ';' lists, so tier j pairs targets[j] with
            // taskRewards[j].
            string[] taskRewards = eventRankBean.taskReward.split(';');
            string[] targets = eventRankBean.target.split(';');
            for (int j = 0; j < targets.Length; j++)
            {
                string[] rankTargets = targets[j].split('+');
                string rankOutPut = string.Empty;
                // Builds the rank range label. "1+3" gives "1-3", while "4+4" gives "4", because a
                // bound that is not above the previous one is dropped.
                for (int k = 0; k < rankTargets.Length; k++)
                {
                    if (k == 0)
                    {
                        rankOutPut += rankTargets[k];
                    }
                    else
                    {
                        if (Convert.ToInt16(rankTargets[k]) > Convert.ToInt16(rankTargets[k - 1]))
                        {
                            rankOutPut += "-" + rankTargets[k];
                        }
                    }
                }
                string prizeOutput = string.Empty;
                t_RewardBean rewardBean = BeanFactory.getRewardBean(Convert.ToInt16(taskRewards[j]));
                string[] rewards = rewardBean.reward.split(';');
                for (int l = 0; l < rewards.Length; l++)
                {
                    // Each reward part has the form "propId+count" and is written as name, "X",
                    // count, with parts separated by commas.
                    string[] props = rewards[l].split('+');
                    t_propBean propBean = BeanFactory.getPropBean(Convert.ToInt16(props[0]));
                    if (l == 0)
                    {
                        prizeOutput += propBean.name + "X" + props[1];
                    }
                    else
                    {
                        prizeOutput += ", " + propBean.name + "X" + props[1];
                    }
                }
                content += "\n" + string.Format(BeanFactory.getLanguageContent(19818031), rankOutPut) +"<color=#ffd964>"+ prizeOutput +"</color>";
            }
        }

        ui_UnionRankActivityDes.text = content;

        // After the text is resized, the scroll offset is read, the children are relisted and
        // repositioned, and the offset is applied again.
        ZUITools.FixTextBoundsToItsContent(ui_UnionRankActivityDes, false, true);
        var ps = ui_UnionRankScroll.GetOffset();
        ui_UnionRankScroll.ReListChildern();
        ui_UnionRankScroll.Reposition(true, true);
        ui_UnionRankScroll.GotoOffset(ps);
    }
}
