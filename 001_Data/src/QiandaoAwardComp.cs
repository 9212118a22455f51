/*
 * Shows one sign-in reward cell. It marks the cell as claimed from the shared qiandaoAwardDic,
 * then creates one QiandaoAwardItemComp under ui_CurTimeAwardPanel for each part of the reward's
 * ';'-separated list.
 */
using System;
using Data.Beans;
using Message;
using UnityEngine;

public class QiandaoAwardComp : ComponentEx
{
    public Transform ui_AwardItem;
    public Transform ui_CurTimeAwardPanel;
    public Transform ui_IsGet;

    private string awardCellId;
    private string squnenceId;

    public void DoStart(GameObject go, string awardCellId, string squnenceId)
    {
        this.awardCellId = awardCellId;
        this.squnenceId = squnenceId;
        AutoSetGoProperty<QiandaoAwardComp>(this, go);
    }

    public override void origin_Start(params object[] param)
    {
        base.origin_Start(param);
        // squnenceId is the key into qiandaoAwardDic, which SignInComp.displaySignInActivity
        // rebuilds from the activity's award info, so that method must run first.
        AwardInfo info = SingletonEx<ActivityCtr>.Singleton.Model.qiandaoAwardDic[Convert.ToInt16(squnenceId)];
        // Only status 1 shows the claimed marker; a null entry or any other status hides it.
        if (info != null && info.status == 1)
        {
            ui_IsGet.gameObject.SetActive(true);
        }
        else
        {
            ui_IsGet.gameObject.SetActive(false);
        }
        t_RewardBean rewardBean = BeanFactory.getRewardBean(Convert.ToInt16(awardCellId));
        if(rewardBean == null)
        {
            return; 
        }
        // A reward string such as "A+2;B+5" gives two item cells, and each cell gets one
        // "id+count" part.
        string[] rewards = rewardBean.reward.split(';');
        for (int i = 0; i < rewards.Length; i++)
        {
            GameObject go = GameObject.Instantiate(ui_AwardItem.gameObject);
            go.SetActive(true);
            go.transform.SetParent(ui_CurTimeAwardPanel);
            go.transform.localScale = UnityEngine.Vector3.one;
            go.transform.localPosition = UnityEngine.Vector3.one;
            QiandaoAwardItemComp QiandaoAwardItemCompScript = new QiandaoAwardItemComp();
            QiandaoAwardItemCompScript.DoStart(go, rewards[i]);
        }
    }
}
