/*
 * Shows the detail view of one chronicle entry: a description, either a progress bar or a list of
 * finishing unions, the unlocked functions and rewards, and a status tip with a live countdown.
 * DoStart is run once to set fixed labels and button handlers, then displayView stores the
 * GalaxyInfo in curInfo and rebuilds every section in turn before refreshView re-lays the scroll
 * view. Each section builder resizes its own panel from the position and height of its content, so
 * the scroll view only gets correct sizes if refreshView runs after all of them. remainTime and
 * timeId are shared by displayJindu, displayTime and stopCurTime to drive a countdown timer that,
 * on reaching zero, asks the server to refresh the entry. The award button sends a claim request
 * for the current chronicle id, and close is passed on to ChronicleCtr.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Events;
using Message;
using Data.Beans;

public class GalaxyInfoComp : ComponentEx
{
    public Button ui_CloseBtn;
    public Text ui_TitleInfoText;

    public UIScrollRectEx ui_ContentInfoScrollview;

    public Transform ui_ShuomingPanel;
    public Text ui_InfoText;
    public Text ui_IsCompleteText;
    public Text ui_TaskInfoText;


    public Transform ui_JinduPanel;
    public Slider ui_ProgressSlider;
    public Text ui_JinduText;
    public Text ui_CompleteTime;
    public Text ui_ProgressText;

    public Transform ui_FinishUnionPanel;
    public Text ui_FinishTitleText;
    public Text ui_FinishTimeText;
    public Text ui_UnionCell;
    public Transform ui_UnionYaosaiCell;
    public Transform ui_UnionPanel;

    public Transform ui_FunctionPanel;
    public Text ui_FunctionTitleText;
    public Transform ui_FunctionCell;
    public Transform ui_FunctionListPanel;

    public Transform ui_AwardPanel;
    public Text ui_AwardTitleText;
    public Transform ui_AwardCell;
    public Transform ui_AwardListPanel;

    public Transform ui_JinxingTip;
    public Text ui_JinxingTipText;

    public Button ui_AwardButton;
    public Text ui_AwardBtnText;

    /// <summary>
    /// Set only by displayView and read by every display step and by onGetAward, so displayView has
    /// to run before any of them.
    /// </summary>
    private GalaxyInfo curInfo;

    public void DoStart(GameObject go) {
        this.AutoSetGoProperty(this, go);
        ui_InfoText.text = BeanFactory.getLanguageContent(10317);
        ui_FunctionTitleText.text = BeanFactory.getLanguageContent(10318);
        ui_AwardTitleText.text = BeanFactory.getLanguageContent(10228);
        ui_IsCompleteText.text = BeanFactory.getLanguageContent(10315);
        ui_AwardBtnText.text = BeanFactory.getLanguageContent(10319);

        // Removing before adding means a second DoStart call does not leave onClose subscribed
        // twice.
        ui_CloseBtn.onClick.RemoveListener(onClose);
        ui_CloseBtn.onClick.AddListener(onClose);

        // Clears every handler on the award button, not just onGetAward, before adding the claim
        // handler.
        ui_AwardButton.onClick.RemoveAllListeners();
        ui_AwardButton.onClick.AddListener(onGetAward);
    }

    /// <summary>
    /// Requests the reward for the chronicle shown; displayJindu makes this button visible only in
    /// the OverFinishUnget case when rewardPrivilege is set.
    /// </summary>
    private void onGetAward() {
        SingletonEx<ReqCtr>.Singleton.reqGetChronicleReward(curInfo.baseInfo.cId);
    }


    /// <summary>
    /// The four builders fill and size their panels first; refreshView must come last because it
    /// re-lists the scroll view's children using those new sizes.
    /// </summary>
    public void displayView(GalaxyInfo galaxyInfo)
    {
        curInfo = galaxyInfo;
        displayDes();
        displayJindu();
        displayFinishUnion();
        displayAward();
        refreshView();
    }

    private void displayDes()
    {
        ui_ShuomingPanel.gameObject.SetActive(true);
        t_chronicleBean chronicleBean = BeanFactory.getChronicleBean(curInfo.baseInfo.cId);
        ui_TitleInfoText.text = chronicleBean.name;
        string targetDescription = chronicleBean.target_display;
        // The '+' separated target_display values become the format arguments of
        // objectiveDescription, e.g. "3+5" fills {0} with 3 and {1} with 5.
        string[] objectPara = StringExtension.split(targetDescription, '+');
        string objectiveDescriptionStr = string.Empty;
        // The plain objectiveDescription is used unformatted only when the split gives null or no
        // parts.
        if (objectPara != null && objectPara.Length > 0)
        {
            objectiveDescriptionStr = "<color=#FFD964>【" + BeanFactory.getLanguageContent(10226) + "】: </color><color=white>" + string.Format(chronicleBean.objectiveDescription, objectPara) + "</color>";
        }
        else
        {
            objectiveDescriptionStr = "<color=#FFD964>【" + BeanFactory.getLanguageContent(10226) + "】: </color><color=white>" + chronicleBean.objectiveDescription + "</color>";
        }

        ui_TaskInfoText.text = chronicleBean.targetDescription + "\n" + objectiveDescriptionStr;

        // This chronicle id gets one extra labelled line appended after the objective.
        if (curInfo.baseInfo.cId == 100008) {
            ui_TaskInfoText.text = chronicleBean.targetDescription + "\n" + objectiveDescriptionStr +
                "\n<color=#FFD964>【" + BeanFactory.getLanguageContent(10228) + "】: </color><color=white>" + BeanFactory.getLanguageContent(16010014) + "</color>";
        }

        // The text bounds must be fitted to the content before its sizeDelta is read below, or the
        // panel height would use the old text height.
        ZUITools.FixTextBoundsToItsContent(ui_TaskInfoText);

        Vector2 des = ui_ShuomingPanel.GetComponent<RectTransform>().sizeDelta;
        // Panel height is the text's distance from the top plus a 5 unit margin plus the text
        // height, e.g. text at y -40 with height 120 gives 165.
        ui_ShuomingPanel.GetComponent<RectTransform>().sizeDelta = new Vector2(des.x, Math.Abs(ui_TaskInfoText.transform.localPosition.y) + 5
            + ui_TaskInfoText.GetComponent<RectTransform>().sizeDelta.y);
        
    }

    /// <summary>
    /// 显示进度
    /// </summary>
    private void displayJindu()
    {
        // The progress panel is shown only for progress-bar entries; displayFinishUnion uses the
        // negated flag, so only one of the two panels is active.
        ui_JinduPanel.gameObject.SetActive(curInfo.baseInfo.isProgressBar);
        t_chronicleBean chronicleBean = BeanFactory.getChronicleBean(curInfo.baseInfo.cId);
        if (ui_JinduPanel.gameObject.activeSelf)
        {
            ui_JinduText.text = BeanFactory.getLanguageContent(10323);
            // The slider gets rate over targetValue as a float fraction, e.g. rate 3 of target 8
            // gives 0.375, while the text multiplies by 100 before dividing.
            ui_ProgressText.text = (curInfo.baseInfo.rate * 100 / chronicleBean.targetValue) + "%";
            ui_ProgressSlider.value = curInfo.baseInfo.rate / (float)chronicleBean.targetValue;
            // The completion line is hidden while the task is Unover; otherwise it shows the
            // finish time if finished, or else the deadline.
            if (SingletonEx<ChronicleCtr>.Singleton.getTaskStatus(curInfo) == UITaskStatus.Unover)
            {
                ui_CompleteTime.gameObject.SetActive(false);
            }
            else
            {
                ui_CompleteTime.gameObject.SetActive(true);
                if (curInfo.baseInfo.isFinished)
                {
                    //完成
                    ui_CompleteTime.text = BeanFactory.getLanguageContent(10324) + ToolsEx.coverttoDatetimeStr(curInfo.baseInfo.finishTime.ToString());
                }
                else
                {
                    //当前可完成截止
                    ui_CompleteTime.text = BeanFactory.getLanguageContent(10325) + ToolsEx.coverttoDatetimeStr(curInfo.deadline.ToString());
                }
            }
        }

        // Sets the complete label, the tip and the award button by task status; the Unover case
        // inside the switch is never reached because the outer test already excludes it.
        if (SingletonEx<ChronicleCtr>.Singleton.getTaskStatus(curInfo) != UITaskStatus.Unover)
        {
            switch (SingletonEx<ChronicleCtr>.Singleton.getTaskStatus(curInfo))
            {
                case UITaskStatus.OverFinishGet:
                    ui_IsCompleteText.gameObject.SetActive(true);
                    //完成,奖励已领取
                    ui_JinxingTip.gameObject.SetActive(true);
                    ui_JinxingTipText.text = BeanFactory.getLanguageContent(10320);
                    ui_AwardButton.gameObject.SetActive(false);
                    break;
                // A finished task with an unclaimed reward shows the claim button only when
                // rewardPrivilege is set, and otherwise shows a tip instead.
                case UITaskStatus.OverFinishUnget:
                    ui_IsCompleteText.gameObject.SetActive(true);
                    //完成,奖励未领取
                    if (curInfo.rewardPrivilege)
                    {
                        ui_JinxingTip.gameObject.SetActive(false);
                        ui_AwardButton.gameObject.SetActive(true);
                    }
                    else
                    {
                        ui_JinxingTip.gameObject.SetActive(true);
                        ui_JinxingTipText.text = BeanFactory.getLanguageContent(10315);
                        ui_AwardButton.gameObject.SetActive(false);
                    }
                    break;
                case UITaskStatus.OverUnfinish:
                    ui_IsCompleteText.gameObject.SetActive(false);
                    ui_JinxingTip.gameObject.SetActive(true);
                    ui_JinxingTipText.text = BeanFactory.getLanguageContent(10322);
                    ui_AwardButton.gameObject.SetActive(false);
                    break;
                case UITaskStatus.Unover:
                    break;
            }
        }
        else
        {
            ui_IsCompleteText.gameObject.SetActive(false);
            ui_JinxingTip.gameObject.SetActive(true);
            // A locked entry shows a fixed tip and starts no countdown.
            if (curInfo.isUnlocked == false)
            {
                //锁定
                ui_JinxingTipText.text = BeanFactory.getLanguageContent(10313);
            }
            else
            {
                // Whole seconds left before the deadline, e.g. a deadline 90,000 ms after now
                // gives 90; a past deadline gives a negative value and the expired tip.
                remainTime = (curInfo.deadline - TimeUtils.currentMilliseconds(false))/ 1000;
                if (remainTime < 0)
                {
                    ui_JinxingTipText.text = BeanFactory.getLanguageContent(10322);
                }
                else
                {
                    // Any earlier countdown is stopped before a new one starts, so repeated
                    // displayView calls never leave two timers both decrementing remainTime.
                    SingletonBase<TimeInfoMgr>.Singleton.StopTimer(timeId);
                    ui_JinxingTipText.text = chronicleBean.name + BeanFactory.getLanguageContent(10321) + "\n" + BeanFactory.getLanguageContent(10311) +
                                             " " + string.Format(BeanFactory.getLanguageContent(20333), ToolsEx.CoverttoCountdownWithDay((int) remainTime));
                    // The returned id is kept so that displayTime, stopCurTime and the next
                    // displayJindu call can stop this timer.
                    timeId = SingletonBase<TimeInfoMgr>.Singleton.AddTimer(1f, displayTime, -1);
                }
            }
        }
    }

    /// <summary>
    /// Seconds left in the countdown, set by displayJindu and lowered by one on each displayTime
    /// tick.
    /// </summary>
    private long remainTime;
    /// <summary>
    /// Id of the running countdown timer from TimeInfoMgr, shared by displayJindu, displayTime and
    /// stopCurTime.
    /// </summary>
    private long timeId;
    /// <summary>
    /// Each tick lowers remainTime by one and redraws the tip; when it reaches zero it shows a zero
    /// countdown, stops the timer and asks the server to refresh this chronicle. E.g. starting at
    /// 2, the first tick shows 1 and the second stops and refreshes.
    /// </summary>
    private void displayTime()
    {
        remainTime--;
        if (remainTime > 0)
        {
            t_chronicleBean chronicleBean = BeanFactory.getChronicleBean(curInfo.baseInfo.cId);
            ui_JinxingTipText.text = chronicleBean.name + BeanFactory.getLanguageContent(10321) + "\n" + BeanFactory.getLanguageContent(10311) +
                                                 " " + string.Format(BeanFactory.getLanguageContent(20333), ToolsEx.CoverttoCountdownWithDay((int)remainTime));
        }
        else
        {
            t_chronicleBean chronicleBean = BeanFactory.getChronicleBean(curInfo.baseInfo.cId);
            ui_JinxingTipText.text = chronicleBean.name + BeanFactory.getLanguageContent(10321) + "\n" + BeanFactory.getLanguageContent(10311) +
                                                 string.Format(BeanFactory.getLanguageContent(20333), " 00:00:00");
            SingletonBase<TimeInfoMgr>.Singleton.StopTimer(timeId);
            SingletonEx<ReqCtr>.Singleton.reqRefreshOnTimeOver(curInfo.baseInfo.cId);
        }
    }

    /// <summary>
    /// 完成的历程
    /// </summary>
    private void displayFinishUnion()
    {

        // Shown only for entries without a progress bar, the inverse of the progress panel.
        ui_FinishUnionPanel.gameObject.SetActive(!curInfo.baseInfo.isProgressBar);
        t_chronicleBean chronicleBean = BeanFactory.getChronicleBean(curInfo.baseInfo.cId);
        if (ui_FinishUnionPanel.gameObject.activeSelf)
        {
            // The title text depends on the chronicle id, with one shared default text for all
            // other ids.
            if (curInfo.baseInfo.cId == 100008)
            {
                ui_FinishTitleText.text = BeanFactory.getLanguageContent(10327);
            }
            else if (curInfo.baseInfo.cId == 100013)
            {
                ui_FinishTitleText.text = BeanFactory.getLanguageContent(10329);
            }
            else
            {
                ui_FinishTitleText.text = BeanFactory.getLanguageContent(10326);
            }

            // DestroyImmediate removes the child at once, so the next child moves to index 0; the
            // --i then ++i keeps i at 0 until the panel is empty.
            for (int i = 0; i < ui_UnionPanel.childCount; ++i)
            {
                GameObject.DestroyImmediate(ui_UnionPanel.GetChild(i).gameObject);
                --i;
            }
            // A null or empty union list gives a single placeholder row.
            if (curInfo.baseInfo.targetAndUnionList == null || curInfo.baseInfo.targetAndUnionList.list.Count <= 0)
            {
                GameObject cell = GameObject.Instantiate<GameObject>(ui_UnionCell.gameObject);
                cell.GetComponent<Text>().text = BeanFactory.getLanguageContent(10316);

                cell.transform.SetParent(ui_UnionPanel);
                cell.transform.localScale = Vector3.one;
                cell.transform.localPosition = Vector3.zero;
                cell.SetActive(true);
            }
            else
            {
                // Remembers names already listed so that, outside the rank-style id, each union
                // name gets one row even if it appears in several entries.
                List<string> unionString = new List<string>();
                unionString.Clear();
                for (int i = 0; i < curInfo.baseInfo.targetAndUnionList.list.Count; ++i)
                {
                    TargetAndUnion info = curInfo.baseInfo.targetAndUnionList.list[i];
                    // This id uses the fortress cell prefab with YaoSaiCellComp, and an entry that
                    // is not broken up but has no union name gets a highlighted placeholder
                    // instead of a name.
                    if (chronicleBean.t_id == 100013)
                    {
                        GameObject cell = GameObject.Instantiate<GameObject>(ui_UnionYaosaiCell.gameObject);
                        cell.transform.SetParent(ui_UnionPanel);
                        cell.transform.localScale = Vector3.one;
                        cell.transform.localPosition = Vector3.zero;

                        string unionName = string.Empty;
                        if (!info.isBreakUp && StringExtension.isNullOrEmpty(info.unionName))
                        {
                            unionName = "<color=#FF0707>" + BeanFactory.getLanguageContent(10328) + "</color>";
                        }
                        else
                        {
                            unionName = "<color=#FFD964>" + getTargetUnionName(info) + "</color>";
                        }
                        YaoSaiCellComp comp = new YaoSaiCellComp();
                        comp.DoStart(cell, BeanFactory.getLanguageContent(info.langugeId), unionName);

                        cell.SetActive(true);
                    }
                    else
                    {
                        string langStr = string.Empty;
                        // The rank-style id lists every entry as "rank: name", duplicates
                        // included, with empty names replaced by getTargetUnionName's fallback.
                        if (curInfo.baseInfo.cId == 100008)
                        {
                            langStr = info.rank + ": " + getTargetUnionName(info);
                        }
                        else if (!string.IsNullOrEmpty(info.unionName) && !unionString.Contains(info.unionName))
                        {
                            unionString.Add(info.unionName);
                            langStr = info.unionName;
                        }
                        else
                        {
                            // Entries with an empty or already listed union name add no row.
                            continue;
                        }

                        GameObject cell = GameObject.Instantiate<GameObject>(ui_UnionCell.gameObject);
                        cell.GetComponent<Text>().text = langStr;

                        cell.transform.SetParent(ui_UnionPanel);
                        cell.transform.localScale = Vector3.one;
                        cell.transform.localPosition = Vector3.zero;
                        cell.SetActive(true);
                    }
                }
            }

            // The grid and size fitter are applied here, before the union panel's sizeDelta is
            // read just below; AutoLayout is turned back on at the end of this method.
            ui_UnionPanel.GetComponent<ZUIGridLayoutGroup>().SetLayoutAndClose();
            ui_UnionPanel.GetComponent<ZUIContentSizeFitter>().SetLayoutAndClose();

            Vector2 unionpanelsize = ui_UnionPanel.GetComponent<RectTransform>().sizeDelta;
            Vector2 des = ui_FinishUnionPanel.GetComponent<RectTransform>().sizeDelta;
            

            // A finished entry shows the finish text below the union rows; the fortress id shows a
            // no-one text there when not finished; any other unfinished entry hides the text and
            // sizes the panel from the union rows alone.
            if (curInfo.isOver)
            {
                ui_FinishTimeText.gameObject.SetActive(true);
                if (chronicleBean.t_id == 100013)
                {
                    string unionName = string.Empty;
                    // One name is shown only if every entry resolves to the same name, e.g. A, A
                    // gives A while A, B gives the shared no-one text; an empty resolved name also
                    // gives that text.
                    for (int i = 0; curInfo.baseInfo.targetAndUnionList != null && i < curInfo.baseInfo.targetAndUnionList.list.Count; ++i)
                    {
                        if (i == 0)
                        {
                            unionName = getTargetUnionName(curInfo.baseInfo.targetAndUnionList.list[i]);
                        }
                        else if (!unionName.Equals(getTargetUnionName(curInfo.baseInfo.targetAndUnionList.list[i])))
                        {
                            unionName = BeanFactory.getLanguageContent(10316);
                            break;
                        }
                        if (StringExtension.isNullOrEmpty((unionName)) || unionName.Equals(string.Empty))
                        {
                            unionName = BeanFactory.getLanguageContent(10316);
                            break;
                        }
                    }
                    string des1 = BeanFactory.getLanguageContent(10326) + "  " + "<color=white>" + unionName + "</color>";
                    ui_FinishTimeText.text = des1 + "\n" + BeanFactory.getLanguageContent(10324) + "  " + "<color=white>" + ToolsEx.coverttoDatetimeStr(curInfo.baseInfo.finishTime.ToString()) + "</color>";
                }
                else {
                    ui_FinishTimeText.text = BeanFactory.getLanguageContent(10324) + "  " + "<color=white>" + ToolsEx.coverttoDatetimeStr(curInfo.baseInfo.finishTime.ToString()) + "</color>";
                }

                ZUITools.FixTextBoundsToItsContent(ui_FinishTimeText);

                Vector3 timelocalPos = ui_FinishTimeText.GetComponent<RectTransform>().localPosition;
                // The finish text is placed right below the union rows, e.g. panel at y -60 with
                // height 100 puts it at -160, and the outer panel then grows to 160 + 8 + the text
                // height.
                ui_FinishTimeText.GetComponent<RectTransform>().localPosition =
                    new Vector3(timelocalPos.x, ui_UnionPanel.transform.localPosition.y - unionpanelsize.y, timelocalPos.z);

                ui_FinishUnionPanel.GetComponent<RectTransform>().sizeDelta = new Vector2(des.x,
                    Math.Abs(ui_FinishTimeText.transform.localPosition.y) + 8
                    + ui_FinishTimeText.GetComponent<RectTransform>().sizeDelta.y);
            } 
            else if (chronicleBean.t_id == 100013)
            {
                ui_FinishTimeText.gameObject.SetActive(true);
                ui_FinishTimeText.text = BeanFactory.getLanguageContent(10326) + "  " + "<color=white>" + BeanFactory.getLanguageContent(10316) + "</color>";

                ZUITools.FixTextBoundsToItsContent(ui_FinishTimeText);

                Vector3 timelocalPos = ui_FinishTimeText.GetComponent<RectTransform>().localPosition;
                ui_FinishTimeText.GetComponent<RectTransform>().localPosition =
                    new Vector3(timelocalPos.x, ui_UnionPanel.transform.localPosition.y - unionpanelsize.y, timelocalPos.z);

                ui_FinishUnionPanel.GetComponent<RectTransform>().sizeDelta = new Vector2(des.x,
                    Math.Abs(ui_FinishTimeText.transform.localPosition.y) + 8
                    + ui_FinishTimeText.GetComponent<RectTransform>().sizeDelta.y);
            }
            else
            {
                ui_FinishTimeText.gameObject.SetActive(false);
                ui_FinishUnionPanel.GetComponent<RectTransform>().sizeDelta = new Vector2(des.x,
                                    Math.Abs(ui_UnionPanel.transform.localPosition.y) + 8
                                    + ui_UnionPanel.GetComponent<RectTransform>().sizeDelta.y);
            }
            // Re-enables automatic layout on the union panel after the manual sizing above.
            ui_UnionPanel.GetComponent<ZUIGridLayoutGroup>().AutoLayout = true;
            ui_UnionPanel.GetComponent<ZUIContentSizeFitter>().AutoLayout = true;
        }

    }

    /// <summary>
    /// Falls back to a fixed language text when an entry has no union name, so the shown name is
    /// empty only if that text is empty.
    /// </summary>
    private string getTargetUnionName(TargetAndUnion unionInfo)
    {
        if (string.IsNullOrEmpty(unionInfo.unionName))
        {
            return BeanFactory.getLanguageContent(19801218);
        }
        return unionInfo.unionName;
    }

    /// <summary>
    /// 奖励
    /// </summary>
    private void displayAward()
    {
        // Every ';' separated function_display entry becomes an AwardInfoCellComp cell: entries
        // whose first '+' field is "2" go to the award list and all others to the function list.
        ui_FunctionPanel.gameObject.SetActive(true);
        ui_AwardPanel.gameObject.SetActive(true);
        t_chronicleBean chronicleBean = BeanFactory.getChronicleBean(curInfo.baseInfo.cId);
        string FunctionStr = chronicleBean.function_display;
        string AwardStr = chronicleBean.targetReward;

        string[] openFunctions = StringExtension.split(FunctionStr, ';');

        // Clears old cells the same way as the union panel, always destroying the child at index
        // 0.
        for (int i = 0; i < ui_AwardListPanel.childCount; ++i)
        {
            GameObject.DestroyImmediate(ui_AwardListPanel.GetChild(i).gameObject);
            --i;
        }

        for (int i = 0; i < ui_FunctionListPanel.childCount; ++i)
        {
            GameObject.DestroyImmediate(ui_FunctionListPanel.GetChild(i).gameObject);
            --i;
        }

        if (openFunctions.Length > 0)
        {
            for (int i = 0; i < openFunctions.Length; ++i)
            {
                string[] str = StringExtension.split(openFunctions[i], '+');
                GameObject award = GameObject.Instantiate<GameObject>(ui_AwardCell.gameObject);
                if (str[0].Equals("2"))
                {
                    award.transform.SetParent(ui_AwardListPanel);
                }
                else
                {
                    award.transform.SetParent(ui_FunctionListPanel);
                }
                award.transform.localScale = Vector3.one;
                award.transform.localPosition = Vector3.zero;
                award.SetActive(true);
                AwardInfoCellComp comp = new AwardInfoCellComp();
                // The cell gets the raw entry and the bean, and parses the same '+' fields itself.
                comp.DoStart(award, openFunctions[i], chronicleBean);
            }
        }

       


        // Both lists are laid out before their heights are read, because each outer panel is sized
        // as the list's distance from the top plus 8 plus the list height.
        ui_FunctionListPanel.GetComponent<ZUIGridLayoutGroup>().SetLayoutAndClose();
        ui_FunctionListPanel.GetComponent<ZUIContentSizeFitter>().SetLayoutAndClose();

        ui_AwardListPanel.GetComponent<ZUIGridLayoutGroup>().SetLayoutAndClose();
        ui_AwardListPanel.GetComponent<ZUIContentSizeFitter>().SetLayoutAndClose();

        Vector2 functionpanelsize = ui_FunctionPanel.GetComponent<RectTransform>().sizeDelta;
        ui_FunctionPanel.GetComponent<RectTransform>().sizeDelta = new Vector2(functionpanelsize.x,
                                    Math.Abs(ui_FunctionListPanel.transform.localPosition.y) + 8
                                    + ui_FunctionListPanel.GetComponent<RectTransform>().sizeDelta.y);

        Vector2 awardpanelsize = ui_AwardPanel.GetComponent<RectTransform>().sizeDelta;
        ui_AwardPanel.GetComponent<RectTransform>().sizeDelta = new Vector2(awardpanelsize.x,
                                    Math.Abs(ui_AwardListPanel.transform.localPosition.y) + 8
                                    + ui_AwardListPanel.GetComponent<RectTransform>().sizeDelta.y);

        ui_AwardListPanel.GetComponent<ZUIGridLayoutGroup>().AutoLayout = true;
        ui_AwardListPanel.GetComponent<ZUIContentSizeFitter>().AutoLayout = true;

        ui_FunctionListPanel.GetComponent<ZUIGridLayoutGroup>().AutoLayout = true;
        ui_FunctionListPanel.GetComponent<ZUIContentSizeFitter>().AutoLayout = true;
    }

    /// <summary>
    /// 刷新视图
    /// </summary>
    private void refreshView()
    {
        // The scroll offset is saved before re-listing and repositioning, and restored afterwards,
        // so rebuilding the view does not move the scroll position.
        float oldOffset = ui_ContentInfoScrollview.GetOffset();
        ui_ContentInfoScrollview.ReListChildern();
        ui_ContentInfoScrollview.Reposition(true, true);
        ui_ContentInfoScrollview.GotoOffset(oldOffset);
    }

    /// <summary>
    /// Stops the countdown; without this the timer keeps calling displayTime and, at zero, sends
    /// the refresh request.
    /// </summary>
    public void stopCurTime() {
        SingletonBase<TimeInfoMgr>.Singleton.StopTimer(timeId);
        
    }

    /// <summary>
    /// 关闭
    /// </summary>
    private void onClose()
    {
        // Closing is passed on to ChronicleCtr.
        SingletonEx<ChronicleCtr>.Singleton.onCloseChronicleInfo();
    }
}
