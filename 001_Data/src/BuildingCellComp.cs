/*
 * Builds and updates one cell of the building tree. DoStart binds the widgets and places the cell
 * from its table coordinate. It greys the cell when the building is locked, draws lines to
 * prerequisite buildings into the tree view's shared line list, and starts an upgrade countdown
 * when the city event says upgrading. refreshBuildingCell later reloads the bean, the lock state
 * and the event, and recolours the lines this cell drew. The countdown runs as TimeInfoMgr
 * callbacks to updateCell, with timeId as the handle that stopTimer cancels. A click copies the
 * cell's data into BuildingInfoCtr's model and opens BuildingInfoView.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using UnityEngine.UI;
using DG.Tweening;

public class BuildingCellComp : ComponentEx
{
	public Transform ui_SelectImage;
	public Image ui_BuildingFrame;
	public Image ui_BuildingIcon;
	public Image ui_NameBg;
	public Button ui_BuildingButton;
	public Image ui_NumImage;
	public Text ui_BuildingName;
	public Text ui_NumText;
	public Transform ui_UpgradeImage;
	public Image ui_BuildingShengjiProgress;
	public Slider ui_BuidlingShengjiBg;
	public Text ui_TimeText;
	public Transform ui_lockImage;

	/// <summary>
	/// Table id of the shown building; its quotient by 100 is what refreshBuildingCell uses to
	/// match the lines this cell drew.
	/// </summary>
	int curbuildingId;
	public Message.Building buildingData;
	Data.Beans.t_buildingBean curbuildingBean;
	Vector3 curbuildingLocation;
	Message.CityBuildEvent curBuildEvent;
	/// <summary>
	/// Set by displayBuildStatus and handed to BuildingInfoCtr on click.
	/// </summary>
	bool isBuildingLock;
	/// <summary>
	/// True only while a weak guide selected this cell and the info view has not yet used it.
	/// </summary>
	bool isSelect;
    public GameObject curGo;

	/// <summary>
	/// Handle returned by TimeInfoMgr.AddTimer, kept so that stopTimer and updateCell can cancel
	/// the countdown.
	/// </summary>
	long timeId;

	/// <summary>
	/// Countdown values in whole seconds; throughTime + remainTime == totalTime when the countdown
	/// starts.
	/// </summary>
	int throughTime;
	int totalTime;
	int remainTime;

	public void DoStart(GameObject go, Message.Building building, Message.CityBuildEvent curBuildingEvent)
	{
		// Binds the ui_ fields to the matching children of go before any of them is touched below.
		AutoSetGoProperty (this, go);
		isSelect = false;
        curGo = go;
		buildingData = building;
		curbuildingId = building.cId;
        curBuildEvent = curBuildingEvent;
		// Naming the GameObject after the id makes the cell easy to find in the hierarchy.
		go.name = curbuildingId.ToString();
        curbuildingBean = BeanFactory.getBuildingInfoBean(curbuildingId);
		// Ids with no bean, or whose quotient by 100 is 629 (62900–62999), stop here. Such a cell
		// keeps its default position and gets no label, click listener, lines or countdown.
		if (curbuildingBean == null || curbuildingId / 100 == 629)
		{
			return;
		}
		string loaction = curbuildingBean.coordinate;
		// The coordinate is "x,y" in the panel's local space. For example, "120,-340" places the
		// cell at (120, -340, 0); the same value is later used as the start point of the lines.
		string[] loacations = loaction.Split (',');
		curbuildingLocation = new Vector3 ((float)Convert.ToDouble (loacations [0]), (float)Convert.ToDouble (loacations [1]), 0);
		go.GetComponent<RectTransform> ().localPosition = curbuildingLocation;

		ui_BuildingName.text = curbuildingBean.name;
		// Rich text colours only the "/levelCap" part, so "3/10" shows the cap in yellow.
		ui_NumText.text = curbuildingBean.level.ToString() +"<color=#FFD964>/"+curbuildingBean.levelCap.ToString()+ "</color>";
		ui_BuildingButton.onClick.AddListener (onClickBuilding);

		ui_BuildingIcon.gameObject.SetActive(true);
		Res.Singleton.SetImageSprite(ui_BuildingIcon, curbuildingBean.pic);
		ui_BuildingIcon.SetNativeSize ();

		// Must run before displayLine below, because it sets isBuildingLock.
		displayBuildStatus (curbuildingId);

		string condition = curbuildingBean.unlockCondition;
		if(!StringExtension.isNullOrEmpty(condition))
		{
            string[] conditionBuildingIds = condition.Split (';');

			// gapNum is the cell height minus the frame height plus 2, and the height passed to
			// the lines is the cell height minus that, i.e. frame height − 2. For a 200-high cell
			// with a 150-high frame this gives gapNum 52 and a line height offset of 148.
			Vector2 cellHeight = go.GetComponent<RectTransform> ().sizeDelta;
			float goHeight = cellHeight.y - ui_BuildingFrame.gameObject.GetComponent<RectTransform> ().sizeDelta.y + 2;				
			displayLine (isBuildingLock, conditionBuildingIds,go.GetComponent<RectTransform>().sizeDelta.y-goHeight,curbuildingId,goHeight);
		}
		IsDisplayBuildDaojishi (curBuildEvent);
	}


	/// <summary>
	/// Displaies the build status.
	/// </summary>
	/// <param name="buildingId">Building id.</param>
	void displayBuildStatus(int buildingId)
	{
		// Reads the lock from BuildingTreeCtr for the current id; the parameter is not consulted.
		isBuildingLock = SingletonEx<BuildingTreeCtr>.Singleton.isBuildingLock (curbuildingId);
		ToolsExEVDATO.ImageGreyToggle (ui_NumImage, isBuildingLock);
		ToolsExEVDATO.ImageGreyToggle (ui_BuildingFrame, isBuildingLock);
		ToolsExEVDATO.ImageGreyToggle (ui_NameBg, isBuildingLock);
		// Greys the button image and every Image under it as well.
		ui_BuildingButton.gameObject.setToGrayIncludeChilds<Image> (isBuildingLock);
	}

	/// <summary>
	/// Ises the display build daojishi.
	/// </summary>
	/// <param name="buildEvent">Build event.</param>
	void IsDisplayBuildDaojishi(Message.CityBuildEvent buildEvent)
	{
		// Cancels any running countdown first, so a refresh never leaves two timers writing to the
		// same cell.
		stopTimer ();
		if (buildEvent != null)
		{
			// Only the upgrading state shows a countdown; finished, stopped, unknown or missing
			// events all show the level text instead.
			switch (buildEvent.type) {
			case Message.CityBuildEvtType.cityBuildEnd:
				ShowCountDownTime (false);
				break;
			case Message.CityBuildEvtType.cityBuildupgrading:
				displayDaojishu (buildEvent);
				break;
			case Message.CityBuildEvtType.cityBuildStop:
				ShowCountDownTime (false);
				break;
			}
		}
		else
		{
			ShowCountDownTime (false);
		}

	}

	/// <summary>
	/// The countdown widgets and the level text are mutually exclusive: showing one hides the
	/// other.
	/// </summary>
	public void ShowCountDownTime(bool isShow)
	{
		ui_UpgradeImage.gameObject.SetActive(isShow);
		ui_BuidlingShengjiBg.gameObject.SetActive(isShow);
		ui_TimeText.gameObject.SetActive(isShow);
		ui_NumText.gameObject.SetActive(!isShow);
	}

	/// <summary>
	/// Refreshs the building cell.
	/// </summary>
	/// <param name="refreshBuilding">Refresh building.</param>
	/// <param name="refreshBuildEvent">Refresh build event.</param>
	/// <param name="isRefreshEvent">If set to <c>true</c> is refresh event.</param>
	public void refreshBuildingCell(Message.Building refreshBuilding,Message.CityBuildEvent refreshBuildEvent,bool isRefreshEvent = true) 
	{
		buildingData = refreshBuilding;
		curbuildingId = refreshBuilding.cId;
		curbuildingBean = BeanFactory.getBuildingInfoBean (curbuildingId);
		if (curbuildingBean == null) {
			return ;
		}
		// Unlike DoStart, this writes "level/levelCap" without colour markup and does not
		// reposition the cell.
		ui_NumText.text = curbuildingBean.level+"/"+curbuildingBean.levelCap;
		displayBuildStatus (curbuildingId);
		// Passing false keeps the current event and its countdown as they are, and only refreshes
		// the level and lock display.
		if (isRefreshEvent) {
			curBuildEvent = refreshBuildEvent;
			IsDisplayBuildDaojishi (curBuildEvent);
		}
		// Lines are stored in one list shared by the whole tree. A line belongs to this cell when
		// its lBuildingId has the same quotient by 100 as the current id, so the lines still match
		// after the id changes by an upgrade within the same hundred.
		List<lineItemComp> buildingLineList = SingletonEx<BuildingTreeCtr>.Singleton.view.buildingLineList;
		for (int i = 0; i < buildingLineList.Count; i++) {
			lineItemComp curBuildingLine = buildingLineList [i];
			if (curBuildingLine.lBuildingId / 100 != curbuildingId / 100) {
				continue;
			}
			curBuildingLine.refreshLineStatus (isLockLine (curBuildingLine.beginBuildCId));
			 
		}
	}

	/// <summary>
	/// A line is locked when the player's building record for buildCId exists and its cId is lower
	/// than buildCId. For example, requirement 60305 against a record of 60302 is locked (red),
	/// while 60305 or higher is unlocked (blue). A missing record counts as unlocked.
	/// </summary>
	public bool isLockLine(int buildCId) {
		Message.Building building = SingletonEx<BuildingTreeCtr>.Singleton.Model.GetBuildingData (buildCId);
		if (building != null && building.cId < buildCId) {			
			return true;
		}		
		return false;
	}

	/// <summary>
	/// Displaies the daojishu.
	/// </summary>
	/// <param name="buildEvent">Build event.</param>
	void displayDaojishu(Message.CityBuildEvent buildEvent)
	{
		// Times are epoch milliseconds converted to seconds. For start 0, end 600000 and now
		// 240000: totalTime 600, remainTime 360, throughTime 240, slider 0.4.
		totalTime = (int)(buildEvent.endTime - buildEvent.startTime) / 1000;
		remainTime = (int)(buildEvent.endTime - TimeUtils.currentMilliseconds())/1000;
		throughTime = totalTime - remainTime;
		ui_BuidlingShengjiBg.value = (float)throughTime / (float)totalTime;
		ui_TimeText.text = ToolsEx.CoverttoCountdown (remainTime);
        ui_UpgradeImage.gameObject.SetActive(true);
        ui_BuidlingShengjiBg.gameObject.SetActive(true);
        ui_TimeText.gameObject.SetActive(true);
        ui_NumText.gameObject.SetActive(false);
        // updateCell is registered with TimeInfoMgr, passing 1 and remainTime; the returned handle
        // goes into timeId.
        timeId = SingletonBase<TimeInfoMgr>.Singleton.AddTimer (1,updateCell, remainTime);
	}

	/// <summary>
	/// Advances the countdown by one second per call; throughTime is the only state it changes.
	/// </summary>
	void updateCell()
	{
		throughTime++;
		// A destroyed Unity Text compares equal to null, so a cell removed while its timer still
		// fires stops its own timer here.
		if (ui_TimeText == null) {
			SingletonBase<TimeInfoMgr>.Singleton.StopTimer(timeId);
			return;
		}
		// With totalTime 600, the call that takes throughTime from 599 to 600 hides the countdown,
		// shows the level text again and stops the timer.
		if (throughTime >= totalTime) {
            ui_UpgradeImage.gameObject.SetActive(false);
            ui_BuidlingShengjiBg.gameObject.SetActive(false);
            ui_TimeText.gameObject.SetActive(false);
            ui_NumText.gameObject.SetActive(true);
            SingletonBase<TimeInfoMgr>.Singleton.StopTimer(timeId);
		}
		else 
		{
			ui_TimeText.text = ToolsEx.CoverttoCountdown (totalTime - throughTime);
			ui_BuidlingShengjiBg.value = (float)throughTime / (float)totalTime;
		}
	}

	/// <summary>
	/// Stops the timer.
	/// </summary>
	public void stopTimer()
	{
		SingletonBase<TimeInfoMgr>.Singleton.StopTimer(timeId);
	}
	
	/// <summary>
	/// Displaies the line.
	/// </summary>
	/// <param name="islock">Is lock.</param>
	/// <param name="conditionBuildingIds">Condition building ids.</param>
	/// <param name="goHeight">Go height.</param>
	/// <param name="buildingId">Building id.</param>
	/// <param name="gapNum">Gap num.</param>
	private void displayLine(bool islock, string[] conditionBuildingIds,float goHeight,int buildingId,float gapNum)
	{
		// y starts at 0 and only moves down, so after the loop it is the lowest negative y among
		// the prerequisites, or 0 when none lies below 0.
		double y = 0;
		Dictionary<int,Vector3> buildingLocationDic = new Dictionary<int, Vector3>();
		for (int i = 0; i < conditionBuildingIds.Length; i++) {
			int conditionBuildingId = Convert.ToInt32(conditionBuildingIds [i]);
			Data.Beans.t_buildingBean conditionBuildingBean = BeanFactory.getBuildingInfoBean (conditionBuildingId);
			// Prerequisite ids below 60100 do not count when finding the lowest y.
			if (conditionBuildingId < 60100) {
				continue;
			}
			string loaction = conditionBuildingBean.coordinate;
			string[] loacations = loaction.Split (',');
			if ((float)Convert.ToDouble (loacations [1]) <= y) {
				y = Convert.ToDouble (loacations [1]);
			}
		}
		// Lines are drawn only when some prerequisite sits below 0. For prerequisites at y -150
		// and -300, only the one at -300 gets a line. If all prerequisites are at y ≥ 0, no line
		// is drawn.
		if (y < 0) {
			for (int i = 0; i < conditionBuildingIds.Length; i++) {
				int conditionBuildingId = Convert.ToInt32 (conditionBuildingIds [i]);
				Data.Beans.t_buildingBean conditionBuildingBean = BeanFactory.getBuildingInfoBean (conditionBuildingId);
				string loaction = conditionBuildingBean.coordinate;
				string[] loacations = loaction.Split (',');
				// This pass takes every listed id whose y exactly equals the minimum, so several
				// prerequisites on the same row each get their own line.
				if (y == Convert.ToDouble (loacations [1])) {
					Vector3 limitLocation = new Vector3 ((float)Convert.ToDouble (loacations [0]), (float)Convert.ToDouble (loacations [1]),0);
					buildingLocationDic [conditionBuildingId] = limitLocation;
				}
			}
			List<int> buildingLocationList = new List<int> (buildingLocationDic.Keys);
			for (int i = 0; i < buildingLocationList.Count; i++) {
				int limitId = buildingLocationList[i];
				Data.Beans.t_buildingBean limitBean = BeanFactory.getBuildingInfoBean (limitId);
				int limitLv = limitBean.level;
				// Each line is a copy of the view's template, placed under the building panel,
				// named after this cell's id and added to the shared list that refreshBuildingCell
				// scans.
				GameObject lineItem = GameObject.Instantiate(SingletonEx<BuildingTreeCtr>.Singleton.view.ui_LineItem.gameObject) as GameObject;
				lineItem.transform.SetParent(SingletonEx<BuildingTreeCtr>.Singleton.view.ui_BuildingPanel);
				lineItem.transform.localScale = UnityEngine.Vector3.one;
				lineItemComp lineItemCell = new lineItemComp ();
				lineItem.name = buildingId.ToString ();
				// The required level shown on the line is the prerequisite bean's level, and its
				// grey or red state comes from isLockLine on that prerequisite.
				lineItemCell.DoStart (lineItem, limitLv, curbuildingLocation, buildingLocationDic [limitId], goHeight, isLockLine (limitId),buildingId,limitId,gapNum);
                SingletonEx<BuildingTreeCtr>.Singleton.view.buildingLineList.Add(lineItemCell);
			}
		}

	}

	/// <summary>
	/// Raises the click building event.
	/// </summary>
	void onClickBuilding()
	{
        // The info controller's model is filled from this cell before BuildingInfoView is pushed.
        SingletonEx<BuildingInfoCtr>.Singleton.Model.buildingInfo = buildingData;
        SingletonEx<BuildingInfoCtr>.Singleton.Model.buildingId = buildingData.cId;
        SingletonEx<BuildingInfoCtr>.Singleton.Model.isLock = isBuildingLock;
        SingletonEx<BuildingInfoCtr>.Singleton.Model.cityId = SingletonEx<BuildingTreeCtr>.Singleton.Model.city.uId;
        SingletonEx<BuildingInfoCtr>.Singleton.Model.curBuildingEvent = curBuildEvent;
        SingletonTemplate<UIMgr>.Singleton.PushView<BuildingInfoView>(true, LoadingType.invalid, (view)=>{
            SingletonEx<RegionMapviewCtr>.Singleton.isHideMap(true);
            // The flag is cleared here, so a selection by weak guide produces only one follow-up
            // guide from the info view.
            if ( isSelect)
            {
                isSelect = !isSelect;
                SingletonEx<BuildingInfoCtr>.Singleton.createWeakGuide();
            }

        });

        
	}

	/// <summary>
	/// weakguide true also starts guide 1029 at the cell's screen position on the main UI camera.
	/// Either way the highlight blinks twice and then hides.
	/// </summary>
	public void selectCurBuilding(bool weakguide) 
	{
        isSelect = weakguide;
        if (weakguide)
        {
            BaseEvent vv = new BaseEvent();
            vv.Data = curGo.transform.screenPosition(SingletonEx<CommonCtr>.Singleton.view.ui_Camera_MainUI);
            SingletonEx<GuideCtr>.Singleton.createWeakGuide(1029, vv);
        }
        // ui_SelectImage must carry a CanvasGroup; the alpha is reset to 0 so each blink starts
        // from invisible.
        ui_SelectImage.gameObject.GetComponent<CanvasGroup>().alpha = 0;
        ui_SelectImage.gameObject.SetActive(true);
        // The chain of four one-second fades (in, out, in, out) takes four seconds; the image is
        // deactivated only after the last fade.
        ui_SelectImage.gameObject.GetComponent<CanvasGroup>().DOFade(1, 1).OnComplete(delegate
            {
                ui_SelectImage.gameObject.GetComponent<CanvasGroup>().DOFade(0, 1).OnComplete(delegate    
                    {
                        ui_SelectImage.gameObject.GetComponent<CanvasGroup>().DOFade(1, 1).OnComplete(delegate
                            {
                                ui_SelectImage.gameObject.GetComponent<CanvasGroup>().DOFade(0, 1).OnComplete(delegate
                                    {
                                        ui_SelectImage.gameObject.SetActive(false);
                                    });   
                            }); 
                    });
            });
	}

}
