/*
 * Shows one chronicle entry as a list cell and builds two kinds of child widgets for it:
 * AwardIconComp for reward icons and ChronicleRankCellComp for ranked unions. GalaxyCellComp's
 * origin_Start or initData passes a GalaxyInfo to displayView, which looks up the matching
 * t_chronicleBean and fills the text, progress and award areas in that order. displayProgress
 * picks one of three layouts: locked, progress bar, or union list. It can start a per-second
 * countdown, sharing timeId and remainTime with displayTime, which requests a refresh when time
 * runs out. Clicks go to ChronicleCtr and ReqCtr through the entry held in curGalsxyInfo.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;
using Data.Beans;
using Message;
using System;

/// <summary>
/// DoStart binds the ui_ fields, so it has to run before origin_Start or initData touch any of
/// them.
/// </summary>
public class GalaxyCellComp : ComponentEx
{
        #region Define
        //<START UI>
	    [AutoBind("./GalaxyInfoBg", AutoBindAttribute.InitState.NotInit, false)]
	    public Button ui_GalaxyInfoBg;
	    [AutoBind("./GalaxyInfoBg/TaskName", AutoBindAttribute.InitState.NotInit, false)]
	    public Text ui_taskName;
	    [AutoBind("./GalaxyInfoBg/TaskDes", AutoBindAttribute.InitState.NotInit, false)]
	    public Text ui_taskDes;
	    [AutoBind("./GalaxyInfoBg/TaskTarget", AutoBindAttribute.InitState.NotInit, false)]
	    public Text ui_taskTarget;
	    [AutoBind("./GalaxyInfoBg/ProgressSlider", AutoBindAttribute.InitState.NotInit, false)]
	    public Slider ui_ProgressSlider;
	    [AutoBind("./GalaxyInfoBg/ProgressSlider/CurProgress", AutoBindAttribute.InitState.NotInit, false)]
	    public Text ui_curProgress;
	    [AutoBind("./GalaxyInfoBg/ProgressSlider/CurProgress/ProgressText", AutoBindAttribute.InitState.NotInit, false)]
	    public Text ui_ProgressText;
	    [AutoBind("./GalaxyInfoBg/ConditionBg/LockCondition", AutoBindAttribute.InitState.NotInit, false)]
	    public Text ui_lockCondition;
	    [AutoBind("./GalaxyInfoBg/TaskStatus", AutoBindAttribute.InitState.NotInit, false)]
	    public Text ui_taskStatus;
	    [AutoBind("./GalaxyInfoBg/UnionRankPanel/FinishTitle", AutoBindAttribute.InitState.NotInit, false)]
	    public Text ui_finishTitle;
	    [AutoBind("./GalaxyInfoBg/UnionRankPanel/FinishUnion", AutoBindAttribute.InitState.NotInit, false)]
	    public Text ui_finishUnion;
	    [AutoBind("./GalaxyInfoBg/UnionRankPanel/UnionRankCell", AutoBindAttribute.InitState.NotInit, false)]
	    public Transform ui_unionRankCell;
	    [AutoBind("./GalaxyInfoBg/UnionRankPanel", AutoBindAttribute.InitState.NotInit, false)]
	    public Transform ui_unionRankPanel;
	    [AutoBind("./GalaxyInfoBg/ConditionBg/TimeText", AutoBindAttribute.InitState.NotInit, false)]
	    public Text ui_timeText;
	    [AutoBind("./GalaxyInfoBg/GetAward", AutoBindAttribute.InitState.NotInit, false)]
	    public Button ui_getAward;
	    [AutoBind("./GalaxyInfoBg/GetAward/Text", AutoBindAttribute.InitState.NotInit, false)]
	    public Text ui_getAwardText;
	    [AutoBind("./LayoutBg/GalaxyIdx", AutoBindAttribute.InitState.NotInit, false)]
	    public Text ui_GalaxyIdx;
	    [AutoBind("./GalaxyInfoBg/ConditionBg/LockConditionImage", AutoBindAttribute.InitState.NotInit, false)]
	    public Transform ui_LockConditionImage;
	    [AutoBind("./GalaxyInfoBg/AwardCell", AutoBindAttribute.InitState.NotInit, false)]
	    public Transform ui_AwardCell;
	    [AutoBind("./GalaxyInfoBg/AwardContent", AutoBindAttribute.InitState.NotInit, false)]
	    public Transform ui_AwardContent;
	    //<END>

	    #endregion
	    public GalaxyInfo curGalsxyInfo;
        /// <summary>
        /// Handle of the countdown started by displayProgress. It is stopped on every redisplay and
        /// when the countdown reaches zero, so a reused cell never runs two countdowns.
        /// </summary>
        private long timeId;
	    /// <summary>
	    /// Seconds left until the entry's deadline, counted down by one on each displayTime call.
	    /// </summary>
	    private long remainTime;
	    public GameObject curGo;

        public GalaxyCellComp()
		{
		}
		
		public override void DoStart(GameObject go, params object[] param)
		{
			base.DoStart(go);
			AutoSetGoProperty<GalaxyCellComp>(this, go, param);
		
		    curGo = go;
			
			// Clearing first keeps the click handler from being added twice when DoStart runs
			// again on the same object.
			this.ui_GalaxyInfoBg.onClick.RemoveAllListeners();
			this.ui_GalaxyInfoBg.onClick.AddListener(this.onClickBtn);
		}
		
		public override void origin_Start(params object[] data)
		{
		    base.origin_Start(data);
		    // Anything other than a GalaxyCellData in the first slot is ignored, and the cell
		    // keeps whatever it showed before.
		    if (data != null && data.Length > 0 && data[0] is GalaxyCellData)
		    {
		        GalaxyCellData taskInfo = data[0] as GalaxyCellData;
		        initData(taskInfo.galaxyInfo, taskInfo.idx);
		    }
		}

        /// <summary>
        /// 初始化数据
        /// </summary>
        /// <param name="galaxyInfo"></param>
        /// <param name="idx"></param>
	    public void initData(GalaxyInfo galaxyInfo, int idx)
	    {
            // The index is zero-based, so the first cell (idx 0) is labelled "1".
            this.ui_GalaxyIdx.text = (idx + 1).ToString();
            this.ui_getAwardText.text = BeanFactory.getLanguageContent(20187);

	        // With a null entry, the view and curGalsxyInfo keep their previous values, while the
	        // award button is still rewired below.
	        if (galaxyInfo != null)
	        {
	            displayView(galaxyInfo);
	        }

	        this.ui_getAward.onClick.RemoveAllListeners();
            this.ui_getAward.onClick.AddListener(this.onGetAward);
	    }

	    private void onGetAward()
	    {
            // Reads the entry stored by displayView, so it relies on displayView having run before
            // the button can be pressed.
            SingletonEx<ReqCtr>.Singleton.reqGetChronicleReward(curGalsxyInfo.baseInfo.cId);
	    }

        /// <summary>
        /// 刷新SINGLE数据
        /// </summary>
        /// <param name="galInfo"></param>
	    public void displayView(GalaxyInfo galInfo)
	    {
	        // Stored before the helpers run because displayProgress, displayTaskStatus and the
	        // award cells read curGalsxyInfo, not a parameter.
	        this.curGalsxyInfo = galInfo;
            t_chronicleBean bean = BeanFactory.getChronicleBean(curGalsxyInfo.baseInfo.cId);
            displayDes(bean);
            displayProgress(bean);
            displayAward(bean);
	    }


        private void displayDes(t_chronicleBean bean)
        {
            this.ui_taskName.text = bean.name;
            this.ui_taskDes.text = bean.targetDescription;

            string target_display = bean.target_display;
            // The pieces of target_display become the format arguments of objectiveDescription.
            // For example, "5+10" with "Reach {0} in {1}" gives "Reach 5 in 10".
            string[] array = target_display.split('+');
            if (array != null && array.Length > 0)
            {
                // The string[] is passed as the params object[] of string.Format, so each piece
                // fills one placeholder instead of the array filling {0}.
                this.ui_taskTarget.text = BeanFactory.getLanguageContent(10226) + ": " + string.Format(bean.objectiveDescription, array);
            }
            else
            {
                this.ui_taskTarget.text = BeanFactory.getLanguageContent(10226) + ": " + bean.objectiveDescription;
            }
        }

        /// <summary>
        /// 加载进度
        /// </summary>
        /// <param name="bean"></param>
	    private void displayProgress(t_chronicleBean bean)
	    {
             this.ui_ProgressText.text = string.Empty;
             this.ui_finishTitle.text = string.Empty;
            // Stops any countdown left from the entry this cell showed before the new one is laid
            // out.
            TimeInfoMgr.Singleton.StopTimer(this.timeId);

            // Locked entries show only the predecessor's name and the locked status, and return
            // before any progress, timer or union list is set up. Awards are still drawn by
            // displayAward.
            if (!curGalsxyInfo.isUnlocked)
            {
                ui_lockCondition.gameObject.SetActive(true);
                ui_lockCondition.text = string.Format(BeanFactory.getLanguageContent(10314),
                   BeanFactory.getChronicleBean(bean.predecessors).name);

                ui_LockConditionImage.gameObject.SetActive(true);
                // The image is active but fully transparent, and it takes the size of the lock
                // text.
                ui_LockConditionImage.GetComponent<CanvasGroup>().alpha = 0.0f;
                ui_LockConditionImage.GetComponent<RectTransform>().sizeDelta = ui_lockCondition.GetComponent<RectTransform>().sizeDelta;

                ui_taskStatus.text = BeanFactory.getLanguageContent(10313);
                ui_taskStatus.gameObject.SetActive(true);
                ui_timeText.gameObject.SetActive(false);
                ui_finishUnion.gameObject.SetActive(false);
                ui_curProgress.gameObject.SetActive(false);
                ui_getAward.gameObject.SetActive(false);
                ui_ProgressSlider.gameObject.SetActive(false);

                ui_unionRankPanel.gameObject.SetActive(false);
                return;
            }

            ui_LockConditionImage.gameObject.SetActive(false);
            // Sets ui_taskStatus and ui_getAward from the task status. The branches below may hide
            // ui_taskStatus again when the task is still running.
            displayTaskStatus();
            ui_lockCondition.gameObject.SetActive(false);

	        if (curGalsxyInfo.baseInfo.isProgressBar)
	        {
	            this.ui_finishUnion.gameObject.SetActive(false);
                this.ui_finishTitle.gameObject.SetActive(false);
	            this.ui_curProgress.gameObject.SetActive(true);
                this.ui_ProgressSlider.gameObject.SetActive(true);
                this.ui_curProgress.text = BeanFactory.getLanguageContent(10312) + ": " +
                    curGalsxyInfo.baseInfo.rate + "/" + bean.targetValue;
	            // rate is multiplied by 100 before dividing by targetValue, so the text shows a
	            // percentage of the target.
	            this.ui_ProgressText.text = (curGalsxyInfo.baseInfo.rate*100 / bean.targetValue) + "%";
                // The float cast makes the division fractional. For example, rate 3 of target 8
                // sets the slider to 0.375.
                this.ui_ProgressSlider.value = (float)curGalsxyInfo.baseInfo.rate/bean.targetValue;
	            if (SingletonEx<ChronicleCtr>.Singleton.getTaskStatus(this.curGalsxyInfo) != UITaskStatus.Unover)
	            {
	                ui_timeText.gameObject.SetActive(false);
	            }
	            else
	            {   
	                // Milliseconds to the deadline become whole seconds. For example, 90,500 ms
	                // left gives 90. A negative result means the deadline has passed, and no timer
	                // is started.
	                this.remainTime = (curGalsxyInfo.deadline - TimeUtils.currentMilliseconds(false))/1000;
                    this.ui_taskStatus.gameObject.SetActive(false);
                    if (this.remainTime < 0)
                    {
                        this.ui_timeText.gameObject.SetActive(false);
                    }
                    else
                    {
                        ui_timeText.text = BeanFactory.getLanguageContent(10311) + ": <color=white>" + ToolsEx.CoverttoCountdownWithDay((int)remainTime) + "</color>";
                        // displayTime lowers remainTime by one per call, so the shown countdown is
                        // right only if the timer calls it once a second.
                        this.timeId = TimeInfoMgr.Singleton.AddTimer(1, this.displayTime, -1, string.Empty);
                        this.ui_timeText.gameObject.SetActive(true);
                    }
	            }
                this.ui_unionRankPanel.gameObject.SetActive(false);

	        }
            else
	        {
                this.ui_timeText.gameObject.SetActive(false);
                this.ui_finishUnion.gameObject.SetActive(true);
                this.ui_finishTitle.gameObject.SetActive(true);
                this.ui_curProgress.gameObject.SetActive(false);
                this.ui_ProgressSlider.gameObject.SetActive(false);
                this.ui_unionRankPanel.gameObject.SetActive(true);
                this.ui_finishTitle.text = BeanFactory.getLanguageContent(10326);
                if (SingletonEx<ChronicleCtr>.Singleton.getTaskStatus(this.curGalsxyInfo) != UITaskStatus.Unover)
                {
                    ui_timeText.gameObject.SetActive(false);
                }
                else
                {
                    this.remainTime = (curGalsxyInfo.deadline - TimeUtils.currentMilliseconds(false)) / 1000;
                    this.ui_taskStatus.gameObject.SetActive(false);
                    if (this.remainTime < 0)
                    {
                        this.ui_timeText.gameObject.SetActive(false);
                    }
                    else
                    {
                        // Unlike the progress-bar branch, no initial text is set here, so the time
                        // text is first filled by a displayTime call.
                        this.timeId = TimeInfoMgr.Singleton.AddTimer(1, this.displayTime, -1, string.Empty);
                        this.ui_timeText.gameObject.SetActive(true);
                    }
                }
                // Walks backwards because DestroyImmediate removes children at once and shifts
                // later indices. The three template children are kept so they can be cloned again.
                for (int i = ui_unionRankPanel.childCount - 1; i >= 0; i--)
                {
                    Transform child = ui_unionRankPanel.GetChild(i);
                    if (child == ui_finishTitle.transform || child == ui_finishUnion.transform || child == ui_unionRankCell)
                    {
                        continue;
                    }
                    GameObject.DestroyImmediate(child.gameObject);
                }

                // A missing or empty union list shows a single clone of ui_finishUnion holding a
                // language string.
                if (curGalsxyInfo.baseInfo.targetAndUnionList == null ||curGalsxyInfo.baseInfo.targetAndUnionList.list.Count <= 0)
                {
                    GameObject item = GameObject.Instantiate(ui_finishUnion.gameObject) as GameObject;

                    item.transform.SetParent(ui_unionRankPanel);
                    item.transform.localScale = Vector3.one;
                    item.transform.localPosition = Vector3.zero;
                    item.GetComponent<Text>().text = BeanFactory.getLanguageContent(10316);
                    item.SetActive(true);
                }
                else
                {
                    //精英猎龙小队特殊处理
                    
                    if(curGalsxyInfo.baseInfo.cId == 100008)
                    {
                        // Builds ranked cells for chronicle id 100008 from the entries in list
                        // order. Entries past the third are looped over but skipped.
                        for(int i = 0;i<curGalsxyInfo.baseInfo.targetAndUnionList.list.Count;i++)
                        {

                            if (i < 3)//只显示前三名
                            {
                                TargetAndUnion info = curGalsxyInfo.baseInfo.targetAndUnionList.list[i];
                                string unionName = string.Empty;
                                unionName = info.rank + ": " + (info.isBreakUp == false ? info.unionName : BeanFactory.getLanguageContent(19801218));

                                GameObject item = GameObject.Instantiate(ui_unionRankCell.gameObject) as GameObject;
                                item.transform.SetParent(ui_unionRankPanel);
                                item.transform.localScale = Vector3.one;
                                item.transform.localPosition = Vector3.zero;
                                var ctrl = new ChronicleRankCellComp();
                                // ChronicleRankCellComp binds to the clone and fills in the rank
                                // and name from info.
                                ctrl.DoStart(item, info);
                                item.SetActive(true);
                            }
                        }
                    }
                    //幻境龙魂特殊处理
                    else if (curGalsxyInfo.baseInfo.cId == 100013)
                    {
                        List<string> NameList = new List<string>();
                        NameList.Clear();
                        string unionName = string.Empty;

                        // For id 100013, one name is shown only if every entry has the same
                        // non-empty union name. For example, ["A","A"] shows "A". ["A","B"] or an
                        // empty first name shows the fallback language string that the empty-list
                        // case uses.
                        for (int i = 0; i < curGalsxyInfo.baseInfo.targetAndUnionList.list.Count; i++)
                        {
                            // The first entry seeds unionName only when its name is non-empty.
                            // Otherwise it falls to the else branch, where the empty-name test
                            // switches to the fallback.
                            if (i == 0 && !curGalsxyInfo.baseInfo.targetAndUnionList.list[0].unionName.isNullOrEmpty())
                            {
                                unionName = curGalsxyInfo.baseInfo.targetAndUnionList.list[i].unionName;
                            }
                            else
                            {
                                if (unionName != curGalsxyInfo.baseInfo.targetAndUnionList.list[i].unionName ||
                                curGalsxyInfo.baseInfo.targetAndUnionList.list[i].unionName.isNullOrEmpty())
                                {
                                    unionName = BeanFactory.getLanguageContent(10316);
                                    break;
                                }
                            }
                        }
                        
                        GameObject item = GameObject.Instantiate(ui_finishUnion.gameObject) as GameObject;
                        item.transform.SetParent(ui_unionRankPanel);
                        item.transform.localScale = Vector3.one;
                        item.transform.localPosition = Vector3.zero;
                        item.GetComponent<Text>().text = unionName;
                        item.SetActive(true);
                    }
                    else
                    {
                        List<string> NameList = new List<string>();
                        NameList.Clear();

                        // Collects distinct non-empty union names in first-seen order. For
                        // example, ["A","","A","B"] yields "A" and "B", each shown as its own text
                        // clone.
                        for (int i = 0; i < curGalsxyInfo.baseInfo.targetAndUnionList.list.Count; i++)
                        {
                            TargetAndUnion info = curGalsxyInfo.baseInfo.targetAndUnionList.list[i];
                            if (!NameList.Contains(info.unionName) && !info.unionName.isNullOrEmpty())
                            {
                                NameList.Add(info.unionName);
                            }
                        }

                        for (int i = 0; i < NameList.Count; i++)
                        {
                            string unionName = string.Empty;
                            unionName = NameList[i];

                            GameObject item = GameObject.Instantiate(ui_finishUnion.gameObject) as GameObject;
                            item.transform.SetParent(ui_unionRankPanel);
                            item.transform.localScale = Vector3.one;
                            item.transform.localPosition = Vector3.zero;
                            item.GetComponent<Text>().text = unionName;
                            item.SetActive(true);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// 任务状态（显示领取还是任务未到期）
        /// </summary>
        private void displayTaskStatus()
        {
            // Only OverFinishUnget with rewardPrivilege set shows the award button. Every other
            // status hides it.
            switch (SingletonEx<ChronicleCtr>.Singleton.getTaskStatus(this.curGalsxyInfo))
            {
                case UITaskStatus.OverFinishGet:   // 任务完成，已经领取
                    this.ui_taskStatus.gameObject.SetActive(true);
                    this.ui_taskStatus.text = BeanFactory.getLanguageContent(10315);
                    this.ui_getAward.gameObject.SetActive(false);
                    break;
                case UITaskStatus.OverFinishUnget:   // 任务完成，没有领取
                    // Without the privilege, a finished but unclaimed entry shows the same status
                    // text as a claimed one.
                    if (curGalsxyInfo.rewardPrivilege)
                    {
                        this.ui_taskStatus.gameObject.SetActive(false);
                        this.ui_getAward.gameObject.SetActive(true);
                    }
                    else
                    {
                        this.ui_taskStatus.gameObject.SetActive(true);
                        this.ui_taskStatus.text = BeanFactory.getLanguageContent(10315);
                        this.ui_getAward.gameObject.SetActive(false);
                    }
                    break;
                case UITaskStatus.OverUnfinish:  // 任务已过期未完成
                    this.ui_taskStatus.gameObject.SetActive(true);
                    this.ui_taskStatus.text = BeanFactory.getLanguageContent(10322);
                    this.ui_getAward.gameObject.SetActive(false);
                    break;
                case UITaskStatus.Unover:
                    this.ui_taskStatus.gameObject.SetActive(false);
                    this.ui_getAward.gameObject.SetActive(false);
                    break;
            }
        }

        /// <summary>
        /// 任务奖励
        /// </summary>
        private void displayAward(t_chronicleBean bean)
	    {
	        // The decrement and increment cancel out, so i stays 0 and the first child is
	        // destroyed on each pass until none are left. This ends only because DestroyImmediate
	        // lowers childCount right away.
	        for (int i = 0; i < ui_AwardContent.childCount; i--, i++)
	        {
                GameObject.DestroyImmediate(ui_AwardContent.GetChild(i).gameObject);
	        }

            string awardStr = bean.function_display;
            string targetAwardStr = bean.targetReward;

            // function_display holds ';'-separated entries with '+'-separated fields. Only entries
            // whose first field is "1" get a cell, which is drawn as a plain icon (isReward
            // false).
            string[] allArray = awardStr.split(';');
            if (allArray.Length > 0)
            {
                for (int i = 0; i < allArray.Length; i ++)
                {
                    string[] array = allArray[i].split('+');
                    // Indexing array[0] assumes split returns at least one element for every
                    // entry.
                    if (array[0].Equals("1"))
                    {
                        GameObject item = GameObject.Instantiate(ui_AwardCell.gameObject) as GameObject;
                        item.transform.SetParent(ui_AwardContent);
                        item.transform.localScale = Vector3.one;
                        item.transform.localPosition = Vector3.zero;
                        item.SetActive(true);
                        AwardIconComp ctrl = new AwardIconComp();
                        ctrl.DoStart(item, curGalsxyInfo.isGetReward, false, allArray[i]);
                    }
                }
            }

            string[] array1 = targetAwardStr.split(';');
            // Only the first ';' entry of targetReward is used. It is drawn with isReward true, so
            // it shows a prop icon with a count.
            if (array1.Length > 0)
                {
                    GameObject item = GameObject.Instantiate(ui_AwardCell.gameObject) as GameObject;
                    item.transform.SetParent(ui_AwardContent);
                    item.transform.localScale = Vector3.one;
                    item.transform.localPosition = Vector3.zero;
                    item.SetActive(true);
                    AwardIconComp ctrl = new AwardIconComp();
                    ctrl.DoStart(item, curGalsxyInfo.isGetReward, true, array1[0]);
                }
	    }

        /// <summary>
        /// 剩余时间
        /// </summary>
	    private void displayTime()
	    {
	        this.remainTime--;
	        // A destroyed Unity Text compares equal to null, so a timer that outlives its cell
	        // stops itself here.
	        if (this.ui_timeText == null)
	        {
	            TimeInfoMgr.Singleton.StopTimer(this.timeId);
	            return;
	        }
	        // Ticks show the formatted remaining time. The tick that reaches zero or below shows
	        // zeros, stops the timer and asks the server to refresh this entry.
	        if (this.remainTime > 0)
	        {
                this.ui_timeText.text = BeanFactory.getLanguageContent(10311) + ": <color=white>" + ToolsEx.CoverttoCountdownWithDay((int)remainTime) + "</color>";
	        }
	        else
	        {
                this.ui_timeText.text = BeanFactory.getLanguageContent(10311) + "<color=white>00:00:00</color>";
	            TimeInfoMgr.Singleton.StopTimer(this.timeId);
                // Uses the entry's cId, so curGalsxyInfo must still be the entry the timer was
                // started for. displayProgress stopping the old timer keeps this true.
                SingletonEx<ReqCtr>.Singleton.reqRefreshOnTimeOver(this.curGalsxyInfo.baseInfo.cId);
	        }
	    }

	    private void onClickBtn()
        {
            // Passes the whole displayed entry to ChronicleCtr. A click before any displayView
            // call passes null.
            SingletonEx<ChronicleCtr>.Singleton.onClickChronicleInfo(curGalsxyInfo);
        }
}


public class AwardIconComp : ComponentEx
{
    [AutoBind("./AwardBg/NumBg", AutoBindAttribute.InitState.NotInit, false)]
    public Transform ui_NumBgImage;
    [AutoBind("./AwardBg/NumBg/AwardNum", AutoBindAttribute.InitState.NotInit, false)]
    public Text ui_AwardNum;
    [AutoBind("./AwardBg/IsGet", AutoBindAttribute.InitState.NotInit, false)]
    public Transform ui_IsGet;
    private GameObject curGo;

    /// <summary>
    /// Binds the fields to go and draws the icon straight away. go must carry an Image for the
    /// sprite.
    /// </summary>
    public void DoStart(GameObject go, bool isGet, bool isReward, string desStr)
    {
        AutoSetGoProperty<AwardIconComp>(this, go);
        curGo = go;
        
        displayView(isGet, isReward, desStr);
    }

    public void displayView(bool isGet, bool isReward, string desStr)
    {
        // desStr uses '+'-separated fields. For a reward, field 1 is a prop id and field 2 the
        // count text, e.g. "x+1001+5" shows prop 1001's icon with "5". Otherwise field 1 is an
        // icon id used directly, with no count.
        string[] array = desStr.split('+');
        if (isReward)
        {
            t_propBean bean = BeanFactory.getPropBean(Convert.ToInt32(array[1]));
            // The prop's icon field is itself an icon id, looked up again to get the sprite name.
            SingletonTemplate<Res>.Singleton.SetImageSprite(curGo.GetComponent<Image>(), BeanFactory.getIconNameBeanById(Convert.ToInt32(bean.icon)).pic);
            ui_NumBgImage.gameObject.SetActive(true);
            ui_AwardNum.text = array[2];
        }
        else
        {
            ui_NumBgImage.gameObject.SetActive(false);
            SingletonTemplate<Res>.Singleton.SetImageSprite(curGo.GetComponent<Image>(), BeanFactory.getIconNameBeanById(Convert.ToInt32(array[1])).pic);
        }
        // The claimed marker follows isGet in both cases.
        ui_IsGet.gameObject.SetActive(isGet);
    }
}

public class ChronicleRankCellComp : ComponentEx
{


    #region 组件

    //<START UI>
    [AutoBind("./UnionRank", AutoBindAttribute.InitState.NotInit, false)]
    public Text ui_unionRank;
    [AutoBind("./UnionName", AutoBindAttribute.InitState.NotInit, false)]
    public Text ui_unionName;
    //<END>
    #endregion

    #region 方法

    public void DoStart(GameObject go, TargetAndUnion info)
    {
        AutoSetGoProperty<ChronicleRankCellComp>(this, go);

        // When isBreakUp is true, a language string replaces the union name.
        ui_unionName.text = info.isBreakUp == false ? info.unionName : BeanFactory.getLanguageContent(19801218);
        
        // Appending string.Empty turns the rank into its text form.
        this.ui_unionRank.text = info.rank + string.Empty;
    }

    #endregion
}
