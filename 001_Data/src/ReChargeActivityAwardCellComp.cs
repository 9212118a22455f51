/*
 * Renders one reward tier of a recharge-style activity and handles claiming it. display spawns a
 * prop icon per reward and grows the row height for each full group of five props. It then shows a
 * claimed marker when status is 1. Otherwise it shows progress text and a button whose label and
 * gray state depend on whether payNum reached limitNum and whether ActivityModel.isRecharge is
 * true. getAward follows the same branches: a reached tier checks the props through AwardTipsComp
 * and requests the award, an unreached recharge tier leads to the mall, and other unreached tiers
 * show a notification.
 */
using Message;
using System;
using UnityEngine;
using Data.Beans;
using DG.Tweening;
using UnityEngine.UI;
using UnityEngine.Events;

public class ReChargeActivityAwardCellComp : ComponentEx
{
    public UnityEngine.Transform ui_AwardItem;
    public UnityEngine.Transform ui_PropPanel;
    public UnityEngine.UI.Image ui_IsGet;
    public UnityEngine.UI.Button ui_GetButton;
    public UnityEngine.UI.Text ui_GetText;
    public UnityEngine.UI.Text ui_SignInConditionTxt;
    private int activityId;
    private int payNum;
    private rechargeActAwardData data;

    public ReChargeActivityAwardCellComp()
    {
    }

    public override void DoStart(GameObject go, params object[] param)
    {
        base.DoStart(go, new object[0]);
        base.AutoSetGoProperty<ReChargeActivityAwardCellComp>(this, go, param);
        // Clearing listeners first leaves a single getAward handler if DoStart is called again.
        this.ui_GetButton.onClick.RemoveAllListeners();
        this.ui_GetButton.onClick.AddListener(new UnityAction(this.getAward));
    }

    public override void origin_Start(params object[] param)
    {
        base.origin_Start(param);
    }

    public void display(int activityId, int payNum, rechargeActAwardData data)
    {
        // With null data, nothing is stored or shown, and getAward stays inert because it checks
        // data too.
        if (data != null)
        {
            this.activityId = activityId;
            this.payNum = payNum;
            this.data = data;
            foreach (PropItemInfo info in data.props)
            {
                GameObject go = UnityEngine.Object.Instantiate<GameObject>(this.ui_AwardItem.gameObject);
                go.SetActive(true);
                go.transform.SetParent(this.ui_PropPanel);
                go.transform.localScale = Vector3.one;
                go.transform.localPosition = Vector3.zero;
                new PropItemComponent().DoStart(go, info);
            }
            // Base height 85 plus 72 for each full group of five props, via (Count + 5) / 5 - 1.
            // For example, 4 props give 85, 5 props give 157, and 10 props give 229.
            int num = 0x55 + ((((data.props.Count + 5) / 5) - 1) * 0x48);
            Vector2 sizeDelta = gameObject.transform.rectTransform().sizeDelta;
            gameObject.transform.rectTransform().sizeDelta = new Vector2(sizeDelta.x, (float) num);
            // Every state widget and the gray effect are reset first, so only the branch below
            // decides what is visible.
            this.ui_IsGet.gameObject.SetActive(false);
            this.ui_GetButton.gameObject.SetActive(false);
            this.ui_GetButton.GetComponent<UnityEngine.UI.Image>().gameObject.setToGray(false);
            this.ui_SignInConditionTxt.gameObject.SetActive(false);
            // Status 1 counts as claimed: only the marker shows, and the button and progress text
            // stay hidden.
            if (data.status == 1)
            {
                this.ui_IsGet.gameObject.SetActive(true);
            }
            else
            {
                this.ui_GetButton.gameObject.SetActive(true);
                this.ui_SignInConditionTxt.gameObject.SetActive(true);
                // Once reached, the progress is shown capped at the limit. For example, payNum 150
                // against limit 100 reads 100/100.
                if (payNum >= data.limitNum)
                {
                    if (ActivityModel.isRecharge(activityId))
                    {
                        this.ui_SignInConditionTxt.text = BeanFactory.getLanguageContent(19818039) + data.limitNum + "/" + data.limitNum;
                    }
                    else
                    {
                        this.ui_SignInConditionTxt.text = BeanFactory.getLanguageContent(19818040) + data.limitNum + "/" + data.limitNum;
                    }
                    this.ui_GetText.text = BeanFactory.getLanguageContent(20187);
                }
                else
                {
                    if (ActivityModel.isRecharge(activityId))
                    {
                        // Below the limit the actual amount is shown, e.g. 30/100.
                        this.ui_SignInConditionTxt.text = BeanFactory.getLanguageContent(19818039) + payNum + "/" + data.limitNum;
                    }
                    else
                    {
                        this.ui_SignInConditionTxt.text = BeanFactory.getLanguageContent(19818040) + payNum + "/" + data.limitNum;
                    }
                    // A recharge-type tier keeps an active button with its own label, which opens
                    // the mall in getAward. Other types get the normal label but grayed.
                    if (ActivityModel.isRecharge(activityId))
                    {
                        this.ui_GetText.text = BeanFactory.getLanguageContent(19818066);
                    }
                    else
                    {
                        this.ui_GetText.text = BeanFactory.getLanguageContent(20187);
                        this.ui_GetButton.GetComponent<UnityEngine.UI.Image>().gameObject.setToGray(true);
                    }
                }
            }
        }
    }

    public void getAward()
    {
        // Claimed tiers ignore clicks.
        if ((this.data != null) && (this.data.status != 1))
        {
            if (this.payNum >= this.data.limitNum)
            {
                // The request is sent only if the check callback reports the props can be
                // received.
                AwardTipsComp.canGetProps(this.data.props, delegate (bool canget) {
                    if (canget)
                    {
                        SingletonEx<ActivityCtr>.Singleton.reqGetAward(this.activityId, this.data.awardId);
                    }
                });
            }
            else if (ActivityModel.isRecharge(this.activityId))
            {
                // Closes the activity view before opening the mall, so the player can recharge
                // toward the tier.
                SingletonEx<ActivityCtr>.Singleton.closeView();
                SingletonEx<MallCtr>.Singleton.showMallView();
            }
            else
            {
                // Non-recharge tiers below the limit show notification 19818067 instead of
                // navigating anywhere.
                SingletonEx<CommonCtr>.Singleton.view.AddNotify(19818067, 2f, true);
            }
        }
    }
}
