/*
 * Builds the ranking text for activity 1 and the threshold reward rows of activity 2 in one
 * scroll. displayWeiwangActivity builds the rank list, the period and the reward-tier lines the
 * same way as the union ranking, but from player data. It then rebuilds the reward rows as
 * WeiwangAwardComp instances from event rank reward 2 and relays the scroll, keeping its offset.
 * origin_Start builds nothing, so the display method must be called; scrollToCurIndx then moves to
 * the index stored under key 1.
 */
using UnityEngine;
using UnityEngine.UI;
using Message;
using Data.Beans;
using Data.Containers;
using System;

public class WeiwangComp : ComponentEx
{
    public Text ui_WeiWangRankDes;
    public UIScrollRectEx ui_WeiWangRankScroll;
    public Transform ui_WeiWangAwardBg;
    public Transform ui_WeiWangRankContent;

    public void DoStart(GameObject go)
    {
        AutoSetGoProperty<WeiwangComp>(this, go);
    }

    public override void origin_Start(params object[] param)
    {
        base.origin_Start(param);
    }

    public void displayWeiwangActivity()
    {
        Activity activityBean = SingletonEx<DataMgr>.Singleton.activityDic[1];
        string rankStr = string.Empty;
        // Names stored in the activity come first; starId is read at the same index as each name,
        // up to the tenth.
        if (activityBean.rankInfo.Count > 0)
        {
            for (int i = 0; i < activityBean.rankInfo.Count; i++)
            {
                string unitName = activityBean.rankInfo[i];
                int curRank = i + 1;
                if (curRank > 10)
                {
                    break;
                }
                t_starDesBean starDesBean = BeanFactory.getStarDesBean(activityBean.starId[i]);
                rankStr += "\n" + curRank + ": " + unitName + " 【" + starDesBean.name+ "】";
            }
        }
        else
        {
            // Falls back to RankCtr's player ranking and stops at the first rank above 10.
            for (int i = 0; i < SingletonEx<RankCtr>.Singleton.Model.rankInfo.playerList.Count; i++)
            {
                PlayerInfoInRank info = SingletonEx<RankCtr>.Singleton.Model.rankInfo.playerList[i]; 
                if (info.rank > 10)
                {
                    break;
                }
                t_starDesBean starDesBean = BeanFactory.getStarDesBean(info.starId);
                rankStr += "\n" + info.rank + ": " + info.userName + " 【" + starDesBean.name + "】";
            }
            PlayerInfoInRank curInfo = SingletonEx<RankCtr>.Singleton.Model.rankInfo.selfInfo;
            // This branch reads selfInfo.rank, so selfInfo must be set whenever the activity has
            // no names. A rank above playerList.Count, such as 40 with 30 players, shows entry
            // 10301 in place of the number.
            if (curInfo.rank > SingletonEx<RankCtr>.Singleton.Model.rankInfo.playerList.Count)
            {
                rankStr += "\n" + "<color=#ff0707>" + BeanFactory.getLanguageContent(10302) + ": " + BeanFactory.getLanguageContent(10301) + "</color>";
            }
            else
            {
                rankStr += "\n" + "<color=#ff0707>" + BeanFactory.getLanguageContent(10302) + ": " + curInfo.rank + "</color>";
            } 
        }

        t_activityBean tempBean = BeanFactory.getActivityBean(1);
        // The configured endTime counts days: 14 days subtracts 14 × 86,400,000 = 1,209,600,000 ms
        // from the activity's endTime.
        long startTime = activityBean.endTime - Convert.ToInt64(tempBean.endTime) * 24 * 60 * 60 * 1000;

        string activityDes = "<color=white>" + BeanFactory.getLanguageContent(19818001) + "</color>" + "\n" + ToolsEx.coverttoDatetimeZoneStr(startTime, activityBean.endTime) + "\n" +
                             "<color=white>" + BeanFactory.getLanguageContent(19818002) + "</color>" + "\n" + BeanFactory.getLanguageContent(19818016) + "\n" +
                             "<color=white>" + BeanFactory.getLanguageContent(19818006) + "</color>" + rankStr + "\n" + 
                             "<color=white>" + BeanFactory.getLanguageContent(19818003) + "</color>";

        t_event_rank_rewardBean eventRankBean = BeanFactory.getEventRankRewardBean(1);
        if (eventRankBean != null)
        {
            string[] taskRewards = eventRankBean.taskReward.split(';');
            string[] targets = eventRankBean.target.split(';');
            for (int j = 0; j < targets.Length; j++)
            {
                string[] rankTargets = targets[j].split('+');
                string rankOutPut = string.Empty;
                for (int k = 0; k < rankTargets.Length; k++)
                {
                    if (k == 0)
                    {
                        rankOutPut += rankTargets[k];
                    }
                    else
                    {
                        // "11+20" prints "11-20"; an upper bound that is equal or lower is left
                        // out, so "1+1" prints "1".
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
                    // Each reward part has the form "propId+count" and becomes name, "X", count,
                    // joined by commas.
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
                activityDes += "\n" + string.Format(BeanFactory.getLanguageContent(19818029), rankOutPut) + "<color=#ffd964>" + prizeOutput + "</color>";
            }
        }

        ui_WeiWangRankDes.text = activityDes + "\n<color=#ffd964>" + BeanFactory.getLanguageContent(19818011) + "</color>\n<color=white>" + BeanFactory.getLanguageContent(19818003) + "</color>";

        // The i++, i-- pair keeps i at 1, so each pass destroys the child at index 1.
        // DestroyImmediate removes it at once, so childCount falls until only child 0 is left,
        // which clears rows from an earlier call before new ones are added.
        for (int i = 1; i < ui_WeiWangRankContent.childCount; i++, i--)
        {
            UnityEngine.Object.DestroyImmediate(ui_WeiWangRankContent.GetChild(i).gameObject);
        }

        t_event_rank_rewardBean weiwangActivityBean = BeanFactory.getEventRankRewardBean(2);
        // target, sign and taskReward are parallel ';' lists. Row i passes sign[i] as the award
        // id, target[i] as the '+' condition and taskReward[i] as the reward id, and eventId
        // becomes the activity id used in the claim request. sign and taskReward therefore need at
        // least as many parts as target.
        string[] weiwangActivityActiveIds = weiwangActivityBean.target.split(';');
        string[] conditions = weiwangActivityBean.sign.split(';');
        string[] rewardIds = weiwangActivityBean.taskReward.split(';');
        for (int i = 0; i < weiwangActivityActiveIds.Length; i++)
        {
            GameObject go = GameObject.Instantiate(ui_WeiWangAwardBg.gameObject);
            go.SetActive(true);
            go.transform.SetParent(ui_WeiWangRankContent);
            go.transform.localScale = UnityEngine.Vector3.one;
            go.transform.localPosition = UnityEngine.Vector3.one;
            WeiwangAwardComp WeiwangAwardCompScript = new WeiwangAwardComp();
            WeiwangAwardCompScript.DoStart(go, weiwangActivityBean.eventId, conditions[i], weiwangActivityActiveIds[i], rewardIds[i]);
        }

        ZUITools.FixTextBoundsToItsContent(ui_WeiWangRankDes, false, true);
        var ps = ui_WeiWangRankScroll.GetOffset();
        ui_WeiWangRankScroll.EnableAllChildren();
        ui_WeiWangRankScroll.ReListChildern();
        ui_WeiWangRankScroll.Reposition(true, true);
        ui_WeiWangRankScroll.GotoOffset(ps);
    }

    public void scrollToCurIndx()
    {
        ui_WeiWangRankScroll.EnableAllChildren();
        // ActivityTipDic must hold key 1 before this is called.
        ui_WeiWangRankScroll.goToIndex(SingletonEx<ActivityCtr>.Singleton.Model.ActivityTipDic[1]);
    }
}
