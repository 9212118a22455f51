/*
 * Builds the panel for one recharge-style activity from its entry in DataMgr.activityDic. display
 * sorts the reward tiers by awardId and writes the description text. When the activity's bean
 * enables it, display shows a progress bar toward the next unreached tier. It shows a reset
 * countdown when resetTime is set. It then rebuilds one ReChargeActivityAwardCellComp row per tier
 * and restores the scroll offset. display can run again to refresh: it stops the previous
 * countdown timer and destroys the previous rows first. timerCallback ticks the countdown, and
 * scrollToCurIndx turns the tip index from ActivityCtr's model into a scroll index.
 */
using Message;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using UnityEngine;
using Data.Beans;
using DG.Tweening;
using UnityEngine.UI;
using UnityEngine.Events;
using Data;

public class ReChargeActivityComp : ComponentEx
{
    public UnityEngine.Transform ui_ChargePanel;
    public UIScrollRectEx ui_ChargeScroll;
    public UnityEngine.Transform ui_ChargeContent;
    public UnityEngine.UI.Text ui_ChargeTxt;
    public UnityEngine.Transform ui_ChargeSliderPanel;
    public UnityEngine.UI.Image ui_SliderFill;
    public UnityEngine.UI.Image ui_MoneyIcon;
    public UnityEngine.UI.Text ui_SliderTxt;
    public UnityEngine.UI.Text ui_SliderTxt1;
    public UnityEngine.UI.Text ui_SliderTxt2;
    public UnityEngine.UI.Text ui_SliderTxt3;
    public UnityEngine.UI.Text ui_ChargeTxt1;
    public UnityEngine.Transform ui_ChargeCell;
    private Activity info;
    private t_activityBean bean;
    /// <summary>
    /// Id of the running countdown timer, stopped at the start of each display and when the
    /// countdown runs out.
    /// </summary>
    private long timerId;
    /// <summary>
    /// Seconds left until reset, written to the text and then decremented on each tick.
    /// </summary>
    private int remainTime;
    /// <summary>
    /// Rows created by the last display, destroyed before the next one rebuilds them.
    /// </summary>
    private List<ReChargeActivityAwardCellComp> PropList;

    public ReChargeActivityComp()
    {
    }

    public override void DoStart(GameObject go, params object[] param)
    {
        base.DoStart(go, new object[0]);
        base.AutoSetGoProperty<ReChargeActivityComp>(this, go, param);
        this.PropList = new List<ReChargeActivityAwardCellComp>();
    }

    public override void origin_Start(params object[] param)
    {
        base.origin_Start(param);
    }

    public void display(int activityId)
    {
        // The activity must exist in activityDic under this id.
        this.info = SingletonEx<DataMgr>.Singleton.activityDic[activityId];
        // Without recharge data, the old rows, texts and timer are left as they were.
        if (this.info.rechargeActivity != null)
        {
            // Sorts the server list in place by ascending awardId, so rows and getSliderLimitNum
            // see the same order.
            this.info.rechargeActivity.awardList.Sort((rechargeActAwardData a, rechargeActAwardData b) => a.awardId.CompareTo(b.awardId));
            this.bean = BeanFactory.getActivityBean(this.info.activityId);
            this.ui_ChargeTxt.gameObject.SetActive(true);
            this.ui_ChargeTxt.text = this.getTxt();
            ZUITools.FixTextBoundsToItsContent(this.ui_ChargeTxt, false, true, 0f);
            // A bean progressbar value of 1 turns the progress panel on; any other value hides it.
            if (this.bean.progressbar == 1)
            {
                this.ui_ChargeSliderPanel.gameObject.SetActive(true);
                this.ui_MoneyIcon.gameObject.SetActive(false);
                this.ui_SliderTxt3.gameObject.SetActive(false);
                int sliderLimitNum = this.getSliderLimitNum();
                // All tiers reached: full bar and the done text. For example, with tiers 100 and
                // 300 and a recharge of 350, the target is 300, so it shows 300/300. With no tiers
                // the target is 0, which also lands here.
                if (sliderLimitNum <= this.info.rechargeActivity.userRechargeNum)
                {
                    this.ui_SliderFill.fillAmount = 1f;
                    this.ui_SliderTxt.text = sliderLimitNum + "/" + sliderLimitNum;
                    this.ui_SliderTxt3.gameObject.SetActive(true);
                    this.ui_SliderTxt3.text = BeanFactory.getLanguageContent(19818042);
                }
                else
                {
                    // The float casts avoid integer division. For example, with tiers 100 and 300
                    // and a recharge of 150, the target is 300, the fill is 0.5, the text is
                    // 150/300, and 150 goes into the remaining-amount text.
                    this.ui_SliderFill.fillAmount = ((float) this.info.rechargeActivity.userRechargeNum) / ((float) sliderLimitNum);
                    this.ui_SliderTxt.text = this.info.rechargeActivity.userRechargeNum + "/" + sliderLimitNum;
                    this.ui_MoneyIcon.gameObject.SetActive(true);
                    if (ActivityModel.isRecharge(this.info.activityId))
                    {
                        this.ui_SliderTxt1.text = string.Format(BeanFactory.getLanguageContent(19818041), sliderLimitNum - this.info.rechargeActivity.userRechargeNum);
                    }
                    else
                    {
                        this.ui_SliderTxt1.text = string.Format(BeanFactory.getLanguageContent(19818069), sliderLimitNum - this.info.rechargeActivity.userRechargeNum);
                    }
                    this.ui_SliderTxt2.text = BeanFactory.getLanguageContent(19818065);
                }
            }
            else
            {
                this.ui_ChargeSliderPanel.gameObject.SetActive(false);
            }
            // Stops any earlier countdown so that refreshing never leaves two timers updating the
            // same text.
            SingletonBase<TimeInfoMgr>.Singleton.StopTimer(this.timerId);
            // A resetTime of 0 means the activity has no reset, so the countdown line is hidden.
            if (this.info.rechargeActivity.resetTime == 0L)
            {
                this.ui_ChargeTxt1.gameObject.SetActive(false);
            }
            else
            {
                this.ui_ChargeTxt1.gameObject.SetActive(true);
                // Shows a zero countdown until the first tick writes the real value.
                this.ui_ChargeTxt1.text = string.Format(BeanFactory.getLanguageContent(19818052), ToolsEx.CoverttoCountdown(0));
                this.remainTime = (int) ToolsEx.getRemainTime(this.info.rechargeActivity.resetTime);
                // The timer is started only when the reset time is still ahead; otherwise the line
                // keeps showing zero.
                if (this.remainTime > 0)
                {
                    this.timerId = SingletonBase<TimeInfoMgr>.Singleton.AddTimer_LoopNoStartWait(1f, new UnityAction(this.timerCallback), this.remainTime - 1);
                }
            }
            // Old rows are destroyed before the rebuild so tiers are not duplicated on refresh.
            foreach (ReChargeActivityAwardCellComp comp in this.PropList)
            {
                UnityEngine.Object.DestroyImmediate(comp.gameObject);
            }
            this.PropList.Clear();
            using (List<rechargeActAwardData>.Enumerator enumerator = this.info.rechargeActivity.awardList.GetEnumerator())
            {
                while (enumerator.MoveNext())
                {
                    rechargeActAwardData current = enumerator.Current;
                    GameObject item = UnityEngine.Object.Instantiate<GameObject>(this.ui_ChargeCell.gameObject);
                    item.SetActive(true);
                    item.transform.SetParent(this.ui_ChargeContent);
                    item.transform.localScale = Vector3.one;
                    item.transform.localPosition = Vector3.one;
                    ReChargeActivityAwardCellComp cell = new ReChargeActivityAwardCellComp();
                    cell.DoStart(item, new object[0]);
                    // Every row gets the same total recharge and decides its own state against its
                    // own limitNum.
                    cell.display(this.info.activityId, this.info.rechargeActivity.userRechargeNum, current);
                    this.PropList.add(cell);
                }
            }
            // The offset is read before the relayout and restored after it, so refreshing, e.g.
            // after a claim, keeps the list where the player left it.
            float offset = this.ui_ChargeScroll.GetOffset();
            this.ui_ChargeScroll.ReListChildern();
            this.ui_ChargeScroll.Reposition(true, true);
            this.ui_ChargeScroll.GotoOffset(offset);
        }
    }

    private void timerCallback()
    {
        // Writes the current value, then decrements it. Starting from 3, it shows 3, 2, 1, 0, and
        // the next tick stops the timer. It also stops once the text object is gone.
        if ((this.ui_ChargeTxt1 != null) && (this.remainTime >= 0))
        {
            this.ui_ChargeTxt1.text = string.Format(BeanFactory.getLanguageContent(19818052), ToolsEx.CoverttoCountdown(this.remainTime));
            this.remainTime--;
        }
        else
        {
            SingletonBase<TimeInfoMgr>.Singleton.StopTimer(this.timerId);
        }
    }

    public string getTxt()
    {
        StringBuilder builder = new StringBuilder();
        // Layout: a white heading, the activity time range, a second white heading, then one line
        // per description id.
        builder.Append("<color=white>" + BeanFactory.getLanguageContent(19818001) + "</color>");
        builder.AppendLine();
        builder.Append(ToolsEx.coverttoDatetimeZoneStr(this.info.rechargeActivity.activitySTime, this.info.rechargeActivity.activityETime));
        builder.AppendLine();
        builder.Append("<color=white>" + BeanFactory.getLanguageContent(19818002) + "</color>");
        // The bean's describe holds '+'-separated language ids. For example, "101+102" adds two
        // lines, one per looked-up text.
        int[] textNums = StringExtension.splitToIntArray(this.bean.describe, '+');
        foreach (int textId in textNums)
        {
            builder.AppendLine();
            builder.Append(BeanFactory.getLanguageContent(textId));
        }
        return builder.ToString();
    }

    /// <summary>
    /// Returns the smallest limit still above the user's recharge, falling back to the largest
    /// limit when all are reached. With tiers 100, 300 and 500, a recharge of 150 gives 300 and a
    /// recharge of 600 gives 500. An empty list gives 0.
    /// </summary>
    public int getSliderLimitNum()
    {
        int nextLimit = 0;
        int maxLimit = 0;
        using (List<rechargeActAwardData>.Enumerator enumerator = this.info.rechargeActivity.awardList.GetEnumerator())
        {
            while (enumerator.MoveNext())
            {
                rechargeActAwardData current = enumerator.Current;
                if (this.info.rechargeActivity.userRechargeNum < current.limitNum)
                {
                    // 0 marks "not found yet", so the first qualifying tier is always taken and
                    // later ones only if smaller.
                    if ((nextLimit == 0) || (nextLimit > current.limitNum))
                    {
                        nextLimit = current.limitNum;
                    }
                }
                if (maxLimit < current.limitNum)
                {
                    maxLimit = current.limitNum;
                }
            }
        }
        if (nextLimit == 0)
        {
            return maxLimit;
        }
        return nextLimit;
    }

    public void scrollToCurIndx()
    {
        int index;
        // Activities without an entry in ActivityTipDic are not scrolled at all.
        if (SingletonEx<ActivityCtr>.Singleton.Model.ActivityTipDic.TryGetValue(this.info.activityId, out index))
        {
            // -1 sends the list to its top.
            if (index == -1)
            {
                this.ui_ChargeScroll.goToIndex(0);
            }
            else
            {
                // The tier index is shifted past the items before the tiers: one always, plus one
                // each for the progress panel and the countdown text when shown. For example, tip
                // 2 with both shown scrolls to 5.
                index++;
                if (this.ui_ChargeSliderPanel.gameObject.activeSelf)
                {
                    index++;
                }
                if (this.ui_ChargeTxt1.gameObject.activeSelf)
                {
                    index++;
                }
                this.ui_ChargeScroll.goToIndex(index);
            }
        }
    }
}
