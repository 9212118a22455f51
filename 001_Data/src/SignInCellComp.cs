/*
 * Renders one day tier of the sign-in activity, which is activity id 5, and claims its reward.
 * origin_Start reads gotDays from that activity and lists the tier's rewards from its reward bean.
 * It then chooses one of three states: already claimed, claimable today, or locked with days
 * remaining. It decides this by comparing the tier's days with gotDays and checking the award
 * status in ActivityCtr's qiandaoAwardDic. getAward checks that the props can be received, then
 * requests the award for activity 5.
 */
using Data.Beans;
using DG.Tweening;
using System;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

public class SignInCellComp : ComponentEx
{
    public UnityEngine.Transform ui_AwardItem;
    public UnityEngine.Transform ui_CurSignInPanel;
    public UnityEngine.UI.Button ui_GetButton;
    public UnityEngine.UI.Text ui_GetText;
    public UnityEngine.UI.Text ui_SignInDays;
    public UnityEngine.Transform ui_IsGet;
    public UnityEngine.UI.Text ui_SignInConditionTxt;
    private t_sign_rewardBean curSigeBean;

    public SignInCellComp()
    {
    }

    public override void DoStart(GameObject go, params object[] param)
    {
        base.DoStart(go, new object[0]);
        base.AutoSetGoProperty<SignInCellComp>(this, go, param);
        // UnityEvent removes a listener with the same target and method, so repeated DoStart calls
        // leave a single getAward handler.
        this.ui_GetButton.onClick.RemoveListener(new UnityAction(this.getAward));
        this.ui_GetButton.onClick.AddListener(new UnityAction(this.getAward));
    }

    public override void origin_Start(params object[] param)
    {
        base.origin_Start(param);
        if (param != null && param.Length > 0 && param[0] is t_sign_rewardBean)
        {
            // Sign-in data is always read from activity id 5, which must be present in
            // activityDic.
            Message.Activity activity = SingletonEx<DataMgr>.Singleton.activityDic[5];
            int curTrun = activity.curTrun;
            int gotDays = activity.gotDays;
            this.curSigeBean = param[0] as t_sign_rewardBean;
            this.ui_SignInDays.text = string.Format(BeanFactory.getLanguageContent(19818037), this.curSigeBean.days);
            string reward = this.curSigeBean.reward;
            // DestroyImmediate removes the child at once, so i-- keeps the loop deleting child 0
            // until the panel is empty.
            for (int i = 0; i < this.ui_CurSignInPanel.childCount; i++)
            {
                UnityEngine.Object.DestroyImmediate(this.ui_CurSignInPanel.GetChild(i).gameObject);
                i--;
            }
            bool flag = false;
            // The tier's reward field is an id converted with Convert.ToInt16, so it must be
            // numeric and within Int16 range. An unknown id leaves the panel empty.
            t_RewardBean rewardBean = BeanFactory.getRewardBean(Convert.ToInt16(reward));
            if (rewardBean != null)
            {
                // Each ';'-separated entry of the reward string becomes one award item.
                string[] strArray = rewardBean.reward.split(';');
                for (int j = 0; j < strArray.Length; j++)
                {
                    GameObject go = UnityEngine.Object.Instantiate<GameObject>(this.ui_AwardItem.gameObject);
                    go.SetActive(true);
                    go.transform.SetParent(this.ui_CurSignInPanel);
                    go.transform.localScale = Vector3.one;
                    go.transform.localPosition = Vector3.one;
                    new QiandaoAwardItemComp().DoStart(go, strArray[j]);
                }
            }
            // The award info for this tier is looked up by t_id; its status drives the today case
            // below.
            Message.AwardInfo awardInfo = SingletonEx<ActivityCtr>.Singleton.Model.qiandaoAwardDic[this.curSigeBean.t_id];
            // Tiers below the signed-in day count are shown as claimed, without button or
            // condition text.
            if (this.curSigeBean.days < gotDays)
            {
                flag = false;
                this.ui_IsGet.gameObject.SetActive(true);
                this.ui_SignInConditionTxt.gameObject.SetActive(false);
            }
            else if (this.curSigeBean.days == gotDays)
            {
                // Status 0 means today's tier is not yet claimed, so the button is shown.
                if (awardInfo.status == 0)
                {
                    flag = true;
                    this.ui_IsGet.gameObject.SetActive(false);
                }
                else
                {
                    flag = false;
                    this.ui_IsGet.gameObject.SetActive(true);
                }
                this.ui_SignInConditionTxt.gameObject.SetActive(false);
            }
            else
            {
                flag = false;
                this.ui_IsGet.gameObject.SetActive(false);
                this.ui_SignInConditionTxt.gameObject.SetActive(true);
                // Days still needed. For example, tier days 7 with gotDays 4 shows 3.
                int remainDays = this.curSigeBean.days - gotDays;
                this.ui_SignInConditionTxt.text = string.Format(BeanFactory.getLanguageContent(19818038), remainDays);
            }
            // flag is true only for today's unclaimed tier, so the button appears nowhere else.
            this.ui_GetButton.gameObject.SetActive(flag);
            this.ui_GetText.text = BeanFactory.getLanguageContent(20187);
        }
    }

    public void getAward()
    {
        // Parses the same reward bean as origin_Start to hand its prop strings to the
        // receivability check.
        t_RewardBean bean = BeanFactory.getRewardBean(Convert.ToInt16(this.curSigeBean.reward));
        string[] props = bean.reward.split(';');
        AwardTipsComp.canGetProps(props, new UnityAction<bool>(this.getPorp));
    }

    private void getPorp(bool isCanget)
    {
        if (isCanget)
        {
            int awardId = 0;
            Message.AwardInfo awardInfo = SingletonEx<ActivityCtr>.Singleton.Model.qiandaoAwardDic[this.curSigeBean.t_id];
            // awardId stays 0 when the info is missing or already claimed, and the request for
            // activity 5 is still sent with that value.
            if ((awardInfo != null) && (awardInfo.status == 0))
            {
                awardId = awardInfo.awardId;
            }
            SingletonEx<ActivityCtr>.Singleton.reqGetAward(5, awardId);
        }
    }
}
