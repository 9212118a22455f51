/*
 * Shows one threshold reward row of activity 2 and lets the player claim it. DoStart stores the
 * ids and the condition and binds the claim button. origin_Start finds the matching award state in
 * the activity's awardInfo and shows either the claimed marker or the claim button. It then
 * creates one QiandaoAwardItemComp per reward part and adds a condition text. Claiming checks
 * AwardTipsComp.canGetProps first and then sends ActivityCtr.reqGetAward.
 */
using UnityEngine;
using UnityEngine.UI;
using Data.Beans;
using Message;
using System;

public class WeiwangAwardComp : ComponentEx
{
    public Transform ui_AwardItem;
    public Transform ui_CurWeiWangPanel;
    public Transform ui_WeiwangConditionTxt;
    public Transform ui_IsGet;
    public Button ui_GetButton;
    public Text ui_GetText;

    private int activityId;
    /// <summary>
    /// Parsed as the award id both for the state lookup and for the claim request. condition is a
    /// '+' list whose first part is the threshold that is shown and checked.
    /// </summary>
    private string weiwangActivityAwardId; 
    private string condition;
    private string awardId;
    private AwardInfo curAwardInfo;

    public void DoStart(GameObject go, int activityId, string weiwangActivityAwardId, string condition, string awardId)
    {
        this.activityId = activityId;
        this.weiwangActivityAwardId = weiwangActivityAwardId;
        this.condition = condition;
        this.awardId = awardId;
        AutoSetGoProperty<WeiwangAwardComp>(this, go);
        ui_GetText.text = BeanFactory.getLanguageContent(10319);

        // Removing the listener before adding it keeps a single getAward listener if DoStart runs
        // again on the same button.
        ui_GetButton.onClick.RemoveListener(getAward);
        ui_GetButton.onClick.AddListener(getAward);
    }

    public override void origin_Start(params object[] param)
    {
        base.origin_Start(param);
        Activity activityBean = SingletonEx<DataMgr>.Singleton.activityDic[2];
        // Takes the first awardInfo whose awardId matches. If none matches, curAwardInfo stays
        // null and the row is treated as not yet claimed.
        for (int i = 0; i < activityBean.awardInfo.Count; i++)
        {
            AwardInfo awardInfo = activityBean.awardInfo[i];
            if (awardInfo.awardId == Convert.ToInt16(weiwangActivityAwardId))
            {
                curAwardInfo = awardInfo;
                break;
            }
        }
        ui_IsGet.gameObject.SetActive(false);
        string[] conditions = condition.split('+');
        // Status 0, or no entry at all, shows the button only when the threshold is met; any other
        // status shows the claimed marker and hides the button.
        if (curAwardInfo != null)
        {
            if (curAwardInfo.status == 0)
            {
                ui_IsGet.gameObject.SetActive(false);
                ui_GetButton.gameObject.SetActive(isCanGetWeiwangAward(conditions));
            }
            else
            {
                ui_IsGet.gameObject.SetActive(true);
                ui_GetButton.gameObject.SetActive(false);
            }
        }
        else
        {
            ui_GetButton.gameObject.SetActive(isCanGetWeiwangAward(conditions));
        }
        t_RewardBean rewardBean = BeanFactory.getRewardBean(Convert.ToInt16(awardId));
        string[] rewards = rewardBean.reward.split(';');

        for (int i = 0; i < rewards.Length; i++)
        {
            GameObject go = GameObject.Instantiate(ui_AwardItem.gameObject);
            go.SetActive(true);
            go.transform.SetParent(ui_CurWeiWangPanel);
            go.transform.localScale = UnityEngine.Vector3.one;
            go.transform.localPosition = UnityEngine.Vector3.one;
            QiandaoAwardItemComp QiandaoAwardItemCompScript = new QiandaoAwardItemComp();
            QiandaoAwardItemCompScript.DoStart(go, rewards[i]);
        }

        GameObject weiwangConditionTxt = GameObject.Instantiate(ui_WeiwangConditionTxt.gameObject);
        weiwangConditionTxt.SetActive(true);
        weiwangConditionTxt.transform.SetParent(ui_CurWeiWangPanel);
        weiwangConditionTxt.transform.localScale = UnityEngine.Vector3.one;
        weiwangConditionTxt.transform.localPosition = UnityEngine.Vector3.one;
        // Only conditions[0] is shown, formatted into language entry 19818030.
        weiwangConditionTxt.GetComponent<Text>().text = string.Format(BeanFactory.getLanguageContent(19818030), conditions[0]);
    }

    public void getAward()
    {
        // The request is sent only when the callback passes true; on false nothing is sent.
        AwardTipsComp.canGetProps(Convert.ToInt16(weiwangActivityAwardId), (bool canget) =>
        {
            if (canget)
            {
                SingletonEx<ActivityCtr>.Singleton.reqGetAward(activityId, Convert.ToInt16(weiwangActivityAwardId));
            }
        });
    }

    public bool isCanGetWeiwangAward(string[] conditions)
    {
        bool isCan = false;
        Activity activityBean = SingletonEx<DataMgr>.Singleton.activityDic[2];
        if(activityBean == null)
        {
            return false;
        }
        // A positive oldForces on the activity is compared with the threshold; at 0 or below, the
        // user's oldMaxForces is used instead. With a threshold of 5000, oldForces 6000 qualifies,
        // but oldForces 0 with oldMaxForces 4000 does not.
        if (activityBean.oldForces > 0)
        {
            if (activityBean.oldForces >= Convert.ToInt16(conditions[0]))
            {
                isCan = true;
            }
            else
            {
                isCan = false;
            }
        }
        else
        {
            if (SingletonEx<DataMgr>.Singleton.user.oldMaxForces >= Convert.ToInt16(conditions[0]))
            {
                isCan = true;
            }
            else
            {
                isCan = false;
            }
        }
        return isCan;
    }
}
