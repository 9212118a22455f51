/*
 * Runs the detail panel for one city building. It reads the building's current and next-level
 * table rows and the BuildingInfoCtr model, then fills the title, 3D preview, descriptions,
 * max-level reward, resource needs and the upgrade or dismantle area. OnLoadCompleted registers
 * refreshView for event 101329 and calls displayView once. Each matching build event then updates
 * the controller model and calls displayView again, which rebuilds every section. Two countdowns
 * run through TimeInfoMgr: timeId for an upgrade and removetimeId for a dismantle. Both, plus the
 * ten progress cells, are stopped before they are rebuilt and when the view is destroyed.
 */
using System;
using System.Collections.Generic;
using Data.Beans;
using UnityEngine;
using Message;
using UnityEngine.Events;
using UnityEngine.UI;
public class BuildingInfoView : UIView
{
	/// <summary>
	/// The ten progress segments built by showRemainProgressBar. Each one owns its own timer, so
	/// stopAllTimer and showRemainProgressBar stop every entry before the list is cleared or the
	/// view goes away.
	/// </summary>
	public List<TimeCellComponent> timeCells;
    public Text ui_TitleText;
    public Transform ui_BuildingInfoInterfaceView;
    public Transform ui_TopPanel;
    public Transform ui_DownPanel;
    public Transform ui_dismantleSureView;
    public Text ui_dismantleSureText;
    public Text ui_dismantleTipText;
    public Text ui_BuildingNumText;
    public ZUISmoothWithMouse ui_BuildModelImage;
    public RawImage ui_modelRawImage;
    public Camera ui_modelCamera;
    public Transform ui_modelPos;
    public Transform ui_BuildingInfoListView;
    public Transform ui_BuildingInfoPanel;
    public Transform ui_BuildingDesTitleBg;
    public Text ui_BuildingDestTitle;
    public Text ui_ShengjixuqiuTitle;
    public Transform ui_BuildingDesBg;
    public Text ui_BuildingDes;
    public Transform ui_BuildingEffect1Panel;
    public Transform ui_BuildingEffect2Panel;
    public Transform ui_JiesuoEffectPanel;
    public Image ui_JiesuoIcon;
    public Text ui_JiesuoDes;
    public Text ui_JiesuoTidaojian;
    public Transform ui_ShengjixuqiuTitleBg;
    public Transform ui_ShengjitiaojianBg;
    public Transform ui_TiaojianCell;
    public Transform ui_tiaojianListView;
    public Transform ui_tiaojianPanel;
    public Transform ui_ShengjiInfo;
    public Transform ui_TimeCell;
    public Transform ui_RemainTimeListView;
    public Transform ui_RemainTimePanel;
    public Text ui_TimeText;
	public Transform ui_lockTip;
	public UIScrollRectEx ui_LockConditionListView;
	public Transform ui_LockConditionPanel;
	public Transform ui_lockCondition;
	public Text ui_lockConditionTitle;
	public Transform ui_MoneyIcon;
	public Text ui_MoneyNum;
	public Button ui_ShengjiButton;
	public Text ui_ShengjiText;
	public Transform ui_UpgradingPanel;
    public Button ui_CancelButton;
    public Transform ui_RemovePanel;
    public Text ui_RemoveTimeText;
    public Button ui_CancelRemoveBtn;
    public Button ui_RemoveButton;
    public Text ui_RemoveText;
    public Text ui_CancelText;
    public Text ui_UpgradeDes;
    public Text ui_CurLvText;
    public Text ui_NextLvText;
	public Button ui_BackButton;
    public Transform ui_BuildUpgradeImage;
    public RawImage ui_modelRawBuildUpgradeImage;
	/// <summary>
	/// Id returned by TimeInfoMgr.AddTimer for the upgrade countdown. It is stopped before a new
	/// timer is added, so only one upgrade tick runs at a time.
	/// </summary>
	private long timeId;
	/// <summary>
	/// Counted in whole seconds and advanced by one on each updateTime tick. remainTime and
	/// totalTime are in milliseconds, so the code divides them by 1000 before comparing.
	/// </summary>
	private int throughTime;   //升级了的时间
	private long remainTime;   //剩余时间
	private long totalTime;    //升级一共消耗的时间
	/// <summary>
	/// Filled by displayMoney from the remaining seconds, and read by onShengji as the token cost
	/// of finishing at once.
	/// </summary>
	private int num;           //升级一共消耗的钻石
	/// <summary>
	/// Maps each of the four resources to a "need/have" string built by panduanRes, with "---" as
	/// the need when the next level needs none.
	/// </summary>
	private Dictionary<resType,string> limitRes;
	private bool isMaxLv;
	private Data.Beans.t_buildingBean curbuildingBean;
	/// <summary>
	/// Assigned from buildingId+1 only when the level is below levelCap; at max level displayView
	/// leaves it as it was.
	/// </summary>
	private Data.Beans.t_buildingBean nextLvBuildingBean;
	/// <summary>
	/// Taken from the controller model; null means no upgrade is running. displayShengjiJiesuo and
	/// onShengji both branch on it.
	/// </summary>
	private CityBuildEvent curbuildEvent;
	/// <summary>
	/// The map event at the city's star and coordinate. A dismantle type means a dismantle is
	/// running, which shows the cancel button and makes removeBuilding skip the confirmation.
	/// </summary>
	public MapBuildEvent curMapBuildEvt;
	private long removetimeId;
	/// <summary>
	/// Dismantle timing, in whole seconds, unlike the upgrade fields above. refreshRemoveBuilding
	/// derives it from the map event's millisecond times.
	/// </summary>
	private int removethroughTime;   
	private int removeremainTime;   
	private int removetotalTime;  
	/// <summary>
	/// Looked up once in OnLoadCompleted from the model's cityId; used by the dismantle paths and
	/// by refreshRemoveBuilding.
	/// </summary>
	private Message.City curCity;
    /// <summary>
    /// Run once after PopView completes in Back, then cleared. refreshRemoveBuilding sets it to
    /// back out of the building tree and interface views when a dismantle ends.
    /// </summary>
    public UnityAction closeCallback;

	bool isShowWeakGuide;
    /// <summary>
    /// Preview instance created by displayBuildModel on its first call; later calls keep this
    /// instance.
    /// </summary>
    public GameObject buildModel;
    #region 按键相关
    /// <summary>
    /// Binds fields, registers this view with BuildingInfoCtr, points the canvas at the main UI
    /// camera and sets the fixed texts. It then resolves curCity before drawing, because
    /// refreshRemoveBuilding reads that field during displayView.
    /// </summary>
    public override void OnLoadCompleted()
	{
		base.OnLoadCompleted();
        AutoSetGoProperty(this);
        SingletonEx<BuildingInfoCtr>.Singleton.view = this;
        this.RootObject.SetActive(true);
        ui_BuildingInfoInterfaceView.gameObject.getComponent<Canvas>().worldCamera = SingletonEx<CommonCtr>.Singleton.view.ui_Camera_MainUI;
        ZUIFixScreen.init(ui_DownPanel);
        closeCallback = null;
        SecComComponent secCom = new SecComComponent();
		// Created here so stopAllTimer and showRemainProgressBar have a list before any countdown
		// exists.
		timeCells = new List<TimeCellComponent> ();
        ui_CancelText.text = BeanFactory.getLanguageContent(10060);
        ui_RemoveText.text = BeanFactory.getLanguageContent(30020);
        ui_dismantleSureText.text = BeanFactory.getLanguageContent(10382);
        ui_dismantleTipText.text = BeanFactory.getLanguageContent(30128);
        ui_BuildingDestTitle.text = BeanFactory.getLanguageContent(30016);
        ui_ShengjixuqiuTitle.text = BeanFactory.getLanguageContent(30018);
        isShowWeakGuide = false;
        curCity = SingletonEx<DataMgr>.Singleton.getCityById(SingletonEx<BuildingInfoCtr>.Singleton.Model.cityId);
        // OnDestroy removes the same handler; without that, refreshView would keep firing into a
        // destroyed view.
        SingletonTemplate<GlobalED>.Singleton.ED.addListener(101329, refreshView);
        displayView();
        openWithAni();
    }

	/// <summary>
	/// Undoes every listener added in OnLoadCompleted and AddListener, and stops all timers so no
	/// tick reaches destroyed UI.
	/// </summary>
	public override void OnDestroy()
	{
		base.OnDestroy ();
        SingletonTemplate<GlobalED>.Singleton.ED.removeListener(101329, refreshView);
		ui_ShengjiButton.onClick.RemoveListener(onShengji);
		ui_CancelButton.onClick.RemoveListener(cancelUpgrade);
        ui_RemoveButton.onClick.RemoveListener(removeBuilding);
        // Both the remove and cancel-remove buttons go to removeBuilding; showDismantleSureView
        // then decides whether the press starts or cancels a dismantle.
        ui_CancelRemoveBtn.onClick.RemoveListener(removeBuilding);
		ui_BackButton.onClick.RemoveListener(Back);
		stopAllTimer ();
	}

	public override void AddListener()
	{
		base.AddListener();
		ui_CancelRemoveBtn.onClick.AddListener(removeBuilding);
		ui_ShengjiButton.onClick.AddListener(onShengji);
		ui_CancelButton.onClick.AddListener(cancelUpgrade);
        ui_RemoveButton.onClick.AddListener(removeBuilding);
		ui_BackButton.onClick.AddListener(Back);
	}

	/// <summary>
	/// Pops the view and, once popping completes, runs closeCallback at most once by clearing it
	/// after the call.
	/// </summary>
	public override void Back()
	{
		base.Back();
        SingletonTemplate<UIMgr>.Singleton.PopView(true, () =>
        {
            if (closeCallback != null)
            {
                closeCallback();
                closeCallback = null;
            }
            
        });
	}

	private void openWithAni()
	{
		ToolsEx.showViewWithAni(ui_BuildingInfoInterfaceView.gameObject,null);
	}

	/// <summary>
	/// Refuses while the city has any city build event, showing notice 19801103; otherwise it moves
	/// on to the dismantle confirmation or cancel.
	/// </summary>
	private void removeBuilding()
	{
        int count = SingletonEx<DataMgr>.Singleton.getCityBuildEventByCityId(curCity.uId).Count;
        if (count > 0)
		{
			//"\”跃迁建造中\“状态下无法进行拆除" 
            SingletonEx<CommonCtr>.Singleton.view.AddNotify(19801103, 2, true);
			return;
		}
		showDismantleSureView();
	}

    /// <summary>
    /// When a dismantle is already running, the press means cancel and goes straight to
    /// okDismantle. Otherwise a two-button popup asks first, with okDismantle as the OK handler and
    /// nothing on cancel.
    /// </summary>
    private void showDismantleSureView()
    {
        if (curMapBuildEvt != null && curMapBuildEvt.type == MapBuildEvtType.dismantle)
        {
            okDismantle();
        }
        else
        {
            string content = BeanFactory.getLanguageContent(10066);
            SingletonEx<CommonCtr>.Singleton.ShowThirdView(content, ui_dismantleSureView.transform, PopupBtnType.DoubleBtn,
               okHandle: okDismantle,
                cancelHandle: null           
            );
        }
    }

    /// <summary>
    /// Re-reads the map event instead of relying on curMapBuildEvt, and passes its uId (0 when
    /// there is none) as the source entity. It sends a dismantle request when there is no event and
    /// a cancel request when the event is a dismantle; any other event type sends nothing.
    /// </summary>
    public void okDismantle()
    {
        long fromeEntityId = 0;
        MapBuildEvent mapEvent = SingletonEx<DataMgr>.Singleton.getMapBuildEvt(curCity.starId, curCity.coord);
        if (mapEvent != null)
        {
            fromeEntityId = mapEvent.uId;
        }
        curMapBuildEvt = mapEvent;

        if (curMapBuildEvt == null)
        {
            SingletonEx<BuildingInfoCtr>.Singleton.removeBuilding(curCity.starId, curCity.coord, SingletonEx<DataMgr>.Singleton.user.userId, 130000, MapBuildHandleType.handledismantle, string.Empty, fromeEntityId);
        }
        else if (curMapBuildEvt.type == MapBuildEvtType.dismantle)
        {
            SingletonEx<BuildingInfoCtr>.Singleton.removeBuilding(curCity.starId, curCity.coord, SingletonEx<DataMgr>.Singleton.user.userId, 130000, MapBuildHandleType.handlecancel, string.Empty, fromeEntityId);
        }
    }

    /// <summary>
    /// Stops the dismantle countdown, the upgrade countdown and each progress cell's own timer.
    /// </summary>
    public void stopAllTimer()
	{
		SingletonBase<TimeInfoMgr>.Singleton.StopTimer(removetimeId);
		SingletonBase<TimeInfoMgr>.Singleton.StopTimer(timeId);
		
		for (int i = 0;i < timeCells.Count; i++)
		{
			timeCells[i].stopTimer();
		}
    }

    /// <summary>
    /// Marks the weak guide as shown and gives guide 1030 the upgrade button's screen position on
    /// the main UI camera.
    /// </summary>
    public void showWeakGuide()
    {
        isShowWeakGuide = true;
        BaseEvent dataEvt = new BaseEvent();
        dataEvt.Data = ui_ShengjiButton.transform.screenPosition(SingletonEx<CommonCtr>.Singleton.view.ui_Camera_MainUI);
        SingletonEx<GuideCtr>.Singleton.createWeakGuide(1030,dataEvt);
    }
	#endregion

	#region 界面显示相关
	/// <summary>
	/// 界面显示相关
	/// </summary>
	private bool resIsSatisfy = true;
	private void displayView()
	{
        // Reset before the sections are drawn, so that panduanRes can only clear it, never set it.
        resIsSatisfy = true;
		curbuildingBean = BeanFactory.getBuildingInfoBean(SingletonEx<BuildingInfoCtr>.Singleton.Model.buildingId);
		curbuildEvent = SingletonEx<BuildingInfoCtr>.Singleton.Model.curBuildingEvent;

		// For example, level 10 with levelCap 10 counts as max, and no next-level row is loaded.
		if (curbuildingBean.level >= curbuildingBean.levelCap)
		{
			isMaxLv = true;
		}
		else
		{
            isMaxLv = false;
			// The next level is looked up as the id plus one, so buildingId 60005 reads row 60006.
			nextLvBuildingBean = BeanFactory.getBuildingInfoBean(SingletonEx<BuildingInfoCtr>.Singleton.Model.buildingId+1);
		}
        displayBuildModel ();
		displayLvAndImage ();
		displayGongnengAndDes ();
		displayManjiBuff ();
		// Must run before displayShengjiJiesuo, which greys the upgrade button from the
		// resIsSatisfy value these panduanRes calls leave behind.
		displayResCondition ();
        displayShengjiJiesuo ();
		//拆除按钮显示隐藏相关
        Message.City curCity = SingletonEx<DataMgr>.Singleton.getCityById(SingletonEx<BuildingInfoCtr>.Singleton.Model.cityId);
        curMapBuildEvt = SingletonEx<DataMgr>.Singleton.getMapBuildEvt(curCity.starId,curCity.coord);
		refreshRemoveBuilding(curMapBuildEvt);
		//ScrollView回到默认位置
		UIScrollRectEx slist = ui_BuildingInfoListView.gameObject.GetComponent<UIScrollRectEx>();
		// Saves the scroll offset across the relist so a rebuild does not jump the list; vertical
		// dragging is then turned off.
		float offest = slist.GetOffset();
		slist.ReListChildern();
		slist.Reposition(false,true);
		slist.GotoOffset(offest);
		ui_BuildingInfoListView.gameObject.getComponent<ScrollRect>().vertical = false;
    }

	/// <summary>
	/// Handles event 101329. It acts only on a CityBuildEvent for this city whose id matches the
	/// shown building after dropping the last two digits: 60006/100 and 60005/100 are both 600. It
	/// first re-enables the upgrade button for any event, since querenShengji disables it while a
	/// request is pending.
	/// </summary>
	private void refreshView(BaseEvent evt)
	{
        ui_ShengjiButton.enabled = true;
		if(evt.Data != null && evt.Data is CityBuildEvent)
		{
			if(evt.Data is CityBuildEvent)
			{
				CityBuildEvent cityBuildEvt = evt.Data as CityBuildEvent;
				if(cityBuildEvt.cityId == SingletonEx<BuildingInfoCtr>.Singleton. Model.cityId && cityBuildEvt.curCityBuildCId/100 == SingletonEx<BuildingInfoCtr>.Singleton.Model.buildingId/100)
				{
					// Adopting the event's id moves the view to the new level, so the displayView
					// call below reads the upgraded row.
					SingletonEx<BuildingInfoCtr>.Singleton.Model.buildingId = cityBuildEvt.curCityBuildCId;
					// On build end, countdowns stop and the upgrade effect plays over a
					// background. When the effect completes it is hidden and removed, and guide 66
					// is advanced. The model's event is cleared so displayView shows the idle
					// layout.
					if(cityBuildEvt.type ==CityBuildEvtType.cityBuildEnd)
					{
						stopAllTimer();
                        ui_BuildUpgradeImage.gameObject.SetActive(true);
                        SingletonEx<CommonCtr>.Singleton.addEffect("jianzhushengji", ui_modelRawBuildUpgradeImage);
                        SingletonEx<Common_SecCtr>.Singleton.view.showBackground(true);
                        SingletonEx<CommonCtr>.Singleton.effectComplete("jianzhushengji", () =>
                        {
                            SingletonEx<Common_SecCtr>.Singleton.view.showBackground(false);
                            ui_BuildUpgradeImage.gameObject.SetActive(false);
                            SingletonEx<CommonCtr>.Singleton.removeEffect("jianzhushengji");
                            SingletonEx<GuideCtr>.Singleton.dispatchNextGuide("66");
                        });
						SingletonEx<BuildingInfoCtr>.Singleton.Model.curBuildingEvent = null;
					}
					if(cityBuildEvt.type == CityBuildEvtType.cityBuildupgrading)
					{
                        SingletonEx<BuildingInfoCtr>.Singleton.Model.curBuildingEvent = cityBuildEvt;
                        // The table value is in seconds and is scaled to milliseconds to compare
                        // with the event's start and end times. For example, value 60 gives 60000,
                        // so a 90000 ms upgrade dispatches event 2 with the button position, while
                        // a shorter one removes the weak-guide listener.
                        int weakTime = BeanFactory.getAnythingBean(285).value*1000;
                        if ((cityBuildEvt.endTime-cityBuildEvt.startTime) >= weakTime)
                        {
                            SingletonTemplate<GlobalED>.Singleton.ED.dispatchEvent(2,ui_ShengjiButton.transform.screenPosition(SingletonEx<CommonCtr>.Singleton.view.ui_Camera_MainUI));
                        }
                        else
                        {
                            SingletonEx<GuideCtr>.Singleton.weakGuideRmoveLister();
                        }
						
					}
					// A stopped build clears the timers and the event as an end does, but plays no
					// effect.
					if(cityBuildEvt.type ==CityBuildEvtType.cityBuildStop)
					{
						stopAllTimer();
						SingletonEx<BuildingInfoCtr>.Singleton.Model.curBuildingEvent =null;
					}

					displayView();
				}
			}
		}
	}

	//操作界面的显示隐藏transform操作
	private void isShowShengjiContent(bool isShow)
	{
		// Shows or hides every direct child of the remove panel. refreshRemoveBuilding hides them
		// all first, then turns on only what the current state needs.
		int childrenNum = ui_RemovePanel.childCount;
		for(int i =0; i<childrenNum;i++)
		{
			Transform curChild = ui_RemovePanel.GetChild(i);
			curChild.gameObject.SetActive(isShow);
		}
	}

	//拆除按钮显示隐藏
	public void refreshRemoveBuilding(MapBuildEvent evt)
	{
		// isShow becomes true only when the city is known, no build event is running, the city's
		// tile type is FenJiDi and the building id divided by 100 is 600 (for example, 60003).
		bool isShow = false ;
		if (curCity != null && curbuildEvent == null)
        {
            TileTypeEnum curCityTileType = RegionMapManager.Singleton.GetMapElementTypeById(curCity.elementType);
            if (curCityTileType == TileTypeEnum.FenJiDi)
            {
                if (curbuildingBean.t_id / 100 == 600)
                {
                    isShow = true;
                }
                else
                {
                    isShow = false;
                }
            }
        }
        else
        {
            isShow = false;
        }
         
		isShowShengjiContent(false);
		// With no map event, only the remove button appears, following isShow.
		if (evt == null)
		{
			ui_RemoveButton.gameObject.SetActive(isShow);
		}
		else
		{
			if(evt.type ==  MapBuildEvtType.dismantle)
			{
				curMapBuildEvt = evt;
				ui_CancelRemoveBtn.gameObject.SetActive(isShow);
				ui_ShengjiButton.gameObject.SetActive(false);
				ui_TimeText.gameObject.SetActive(false);
				ui_RemoveText.text = BeanFactory.getLanguageContent(10181);
				// Map event times are in milliseconds and become seconds here. For example, start
				// 0 and end 300000 give a total of 300; with 120000 ms left, remaining is 120.
				removetotalTime = (int)(curMapBuildEvt.endTime - curMapBuildEvt.startTime)/1000;
				removeremainTime =(int)(curMapBuildEvt.endTime-TimeUtils.currentMilliseconds())/1000;
				// The previous timer is stopped before a new one is added, so dismantle ticks
				// never run twice per second.
				SingletonBase<TimeInfoMgr>.Singleton.StopTimer(removetimeId);
				ui_RemoveTimeText.gameObject.SetActive(true);
				ui_RemoveTimeText.text = "<color=white>"+BeanFactory.getLanguageContent(30064)+"</color>  "+ToolsEx.CoverttoCountdown(removeremainTime);
				removetimeId = SingletonBase<TimeInfoMgr>.Singleton.AddTimer(1.0f,updateRemoveTime,removeremainTime);
				long perTime = 0;
				removethroughTime = removetotalTime - removeremainTime;
				// Seconds times 100 equals one tenth of the total in milliseconds, the same
				// per-cell span the upgrade branch gets from totalTime/10. For example, 300 s
				// gives 30000 per cell over ten cells, with 180 s already elapsed.
				perTime = removetotalTime * 100;
				showRemainProgressBar(perTime,removethroughTime);
			}
			// An end event acts only while curMapBuildEvt holds a dismantle. It restores the
			// remove button, upgrade button and time text and stops the countdown. It then sets
			// closeCallback to back out of the tree and interface views, and leaves this view.
			if(evt.type == MapBuildEvtType.end)
			{
				if (curMapBuildEvt != null && curMapBuildEvt.type == MapBuildEvtType.dismantle)
				{
                        ui_RemoveButton.gameObject.SetActive(isShow);
                        ui_RemainTimeListView.gameObject.SetActive(false);
                        SingletonBase<TimeInfoMgr>.Singleton.StopTimer(removetimeId);
                        ui_RemoveText.text = BeanFactory.getLanguageContent(30020);
                        ui_ShengjiButton.gameObject.SetActive(true);		
                        ui_TimeText.gameObject.SetActive(true);
                        Message.City resultCity = SingletonEx<DataMgr>.Singleton.getCityById(curCity.uId);
                        closeCallback = () =>
                        {
                            SingletonEx<BuildingTreeCtr>.Singleton.onBack(() =>
                                 {
                                     SingletonEx<BuildingInterfaceCtr>.Singleton.onBack();
                                 });
                        };
                        Back();  
				}
			}
		}
	}
	
	/// <summary>
	/// Counts down one second per tick. Once below zero it stops the timer and shows zeros instead
	/// of a negative countdown.
	/// </summary>
	private void updateRemoveTime()
	{
		removeremainTime -=1;
		if(removeremainTime >= 0)
		{
			ui_RemoveTimeText.text = "<color=white>"+BeanFactory.getLanguageContent(30064)+"</color>  "+ToolsEx.CoverttoCountdown(removeremainTime);
		}
		else
		{
			SingletonBase<TimeInfoMgr>.Singleton.StopTimer(removetimeId);
			ui_RemoveTimeText.text = "<color=white>"+BeanFactory.getLanguageContent(30064)+"</color>  "+"00:00:00";
		}
	}

	private void displayLvAndImage()
	{
		ui_TitleText.text= curbuildingBean.name;
		// Shows the level in white over the cap, for example "5/10".
		ui_BuildingNumText.text = "<color=white>"+curbuildingBean.level.ToString() +"</color>/"+ curbuildingBean.levelCap.ToString();
	}

    private void displayBuildModel()
    {
        // Clears the drag target first. The 406 by 504 render texture is created only while the
        // raw image has none, and it is shared with the model camera. The model is instantiated
        // only when none exists; its offsets are parsed from string fields with float.Parse, which
        // throws on non-numeric text, and it is scaled by 400 under ui_modelPos.
        ui_BuildModelImage.Target = null;
        if (curbuildingBean != null && !string.IsNullOrEmpty(curbuildingBean.model))
        {
            if (ui_modelRawImage.texture == null)
            {
                RenderTexture targetText = RenderTexture.GetTemporary(406, 504, 1, RenderTextureFormat.ARGB32, RenderTextureReadWrite.sRGB);
                targetText.name = "buildRender";
                ui_modelRawImage.texture = targetText;
                ui_modelCamera.targetTexture = targetText;
            }
            if (buildModel == null)
            {
                buildModel = SingletonTemplate<Res>.Singleton.InstantiateModel(curbuildingBean.model);
                float offsetX = float.Parse(curbuildingBean.offsetX_UI);
                float offsetY = float.Parse(curbuildingBean.offsetY_UI);
                float offsetZ = float.Parse(curbuildingBean.offsetZ_UI);
                buildModel.transform.SetParent(ui_modelPos, false);
                buildModel.transform.localScale = new Vector3(400, 400, 400);
                buildModel.transform.localPosition = new Vector3(offsetX, offsetY, offsetZ);
            }
        }
    }

	private void displayGongnengAndDes()
	{
		//建筑说明
		ui_BuildingDes.text =curbuildingBean.desc;
		//建筑功能1+2 
		if(StringExtension.isNullOrEmpty(curbuildingBean.functionDesc1) )  //功能1为空隐藏背景
		{
			ui_BuildingEffect1Panel.gameObject.SetActive(false);
		}
		else
		{
			ui_BuildingEffect1Panel.gameObject.SetActive(true);
			BuildingEffectComp effectCom = new BuildingEffectComp();
			effectCom.DoStart(ui_BuildingEffect1Panel.gameObject,curbuildingBean.functionDesc1,curbuildingBean.numberDesc11,curbuildingBean.numberDesc12);
		}

		if(StringExtension.isNullOrEmpty(curbuildingBean.functionDesc2) )  //功能2为空隐藏背景
		{
			ui_BuildingEffect2Panel.gameObject.SetActive(false);
		}
		else
		{
			ui_BuildingEffect2Panel.gameObject.SetActive(true);
			BuildingEffectComp effectCom = new BuildingEffectComp();
			effectCom.DoStart(ui_BuildingEffect2Panel.gameObject,curbuildingBean.functionDesc2,curbuildingBean.numberDesc21,curbuildingBean.numberDesc22);
		}
		 
        ui_BuildingDesTitleBg.gameObject.SetActive(true);
        ui_BuildingDesBg.gameObject.SetActive(true);
	}

     //左侧满级奖励
	private void displayManjiBuff()
	{
		// Hidden when maxDesc is empty. At max level it passes false to ImageGreyToggle and shows
		// language 10030 in blue; below max it passes true and shows 10031 in grey.
		if(StringExtension.isNullOrEmpty(curbuildingBean.maxDesc))
		{
			ui_JiesuoEffectPanel.gameObject.SetActive(false);
		}
		else
		{
			ui_JiesuoEffectPanel.gameObject.SetActive(true);
			//条件是满级就置灰过去
			if(isMaxLv)
			{
				ToolsExEVDATO.ImageGreyToggle(ui_JiesuoIcon,false);
				ui_JiesuoDes.text = BeanFactory.getLanguageContent(10030);
				ui_JiesuoTidaojian.text = curbuildingBean.maxDesc;
				ui_JiesuoTidaojian.color= ColorEx.blueNormal;
                ui_JiesuoDes.color = ColorEx.blueNormal;
			}
			else
			{
				ToolsExEVDATO.ImageGreyToggle(ui_JiesuoIcon,true);
				ui_JiesuoTidaojian.text = curbuildingBean.maxDesc;
				ui_JiesuoDes.text = BeanFactory.getLanguageContent(10031);
				ui_JiesuoTidaojian.color= ColorEx.grayNormal;
                ui_JiesuoDes.color = ColorEx.grayNormal;
			}			
		}
	}

	private void displayResCondition()
	{
		// At max level the requirement area is hidden and limitRes is not rebuilt.
		if(isMaxLv)
		{
            ui_ShengjixuqiuTitleBg.gameObject.SetActive(false);
			ui_ShengjitiaojianBg.gameObject.SetActive(false);
		}
		else
		{
            ui_ShengjixuqiuTitleBg.gameObject.SetActive(true);
			ui_ShengjitiaojianBg.gameObject.SetActive(true);
			// A fresh dictionary on each call. Titanium is checked against user.steel and H2
			// against user.H.
			limitRes = new Dictionary<resType,string>();
			limitRes[resType.titanium] = panduanRes(nextLvBuildingBean.titanium,SingletonEx<DataMgr>.Singleton.user.steel);
			limitRes[resType.crystal]= panduanRes(nextLvBuildingBean.crystal,SingletonEx<DataMgr>.Singleton.user.crystal);
			limitRes[resType.H2] = panduanRes(nextLvBuildingBean.H2,SingletonEx<DataMgr>.Singleton.user.H);
			limitRes[resType.water] = panduanRes(nextLvBuildingBean.water,SingletonEx<DataMgr>.Singleton.user.water);
			List<resType> mylist=new List<resType>(limitRes.Keys);
			//切换语言的时候  children是越来越大的，只能销毁了
			int i =0;
            // i-- then i++ leaves i at 0, so each pass destroys the first child. DestroyImmediate
            // detaches it at once, so childCount drops and the loop ends when the panel is empty;
            // a deferred Destroy would not lower the count inside the loop.
            for (; i < ui_tiaojianPanel.childCount; i--, i++)
			{
				GameObject.DestroyImmediate(ui_tiaojianPanel.GetChild(i).gameObject);
			}

            // Four passes, one per key. A cell appears when the need is "---" or a positive
            // number: "---/800" and "500/300" both get cells, because panduanRes writes a zero
            // need as "---".
            for (int j = 0; j < 4; j++)
			{
				string [] perCondition = limitRes[mylist[j]].Split('/');
				if(perCondition[0].Equals("---") || System.Convert.ToInt32(perCondition[0]) >0)
				{
					GameObject cell = GameObject.Instantiate(ui_TiaojianCell.gameObject);
					cell.SetActive(true);
					cell.transform.SetParent(ui_tiaojianPanel);
					cell.transform.localScale = Vector3.one;
					cell.transform.localPosition = Vector3.zero;
					UpgradeNeedrResCellComp upgraderesCom = new UpgradeNeedrResCellComp();
					upgraderesCom.DoStart(cell,mylist[j],limitRes[mylist[j]]);
				}
			}

			//ScrollView回到默认位置
			UIScrollRectEx slist = ui_tiaojianListView.gameObject.GetComponent<UIScrollRectEx>();
			float offest = slist.GetOffset();
			slist.ReListChildern();
			slist.Reposition(true,true);
			slist.GotoOffset(offest);
			ui_tiaojianListView.gameObject.getComponent<ScrollRect>().horizontal = false;
			ui_tiaojianListView.gameObject.getComponent<Mask>().enabled = false;
		}
		 

	}

	private void displayShengjiJiesuo()
	{
		// Any running upgrade countdown is stopped first, because the upgrading branch below
		// starts a fresh one.
		SingletonBase<TimeInfoMgr>.Singleton.StopTimer(timeId);
		ui_ShengjiInfo.gameObject.SetActive(true);

		// Idle layout: used when there is no event, or when the event is not an upgrade in
		// progress.
		if(curbuildEvent == null || (curbuildEvent != null&& curbuildEvent.type != CityBuildEvtType.cityBuildupgrading)) //   curbulidEvent没有开始计时
		{
			ToolsExEVDATO.ImageGreyToggle(ui_ShengjiButton.gameObject.GetComponent<Image>(),false);
			ui_RemainTimeListView.gameObject.SetActive(false) ;
			ui_UpgradingPanel.gameObject.SetActive(false) ;
			ui_CancelButton.gameObject.SetActive(false);
		
			ui_tiaojianListView.gameObject.SetActive(true);
			ui_MoneyIcon.gameObject.SetActive(false);
			//切换语言的时候  children是越来越大的，只能销毁了
			int i =0;
            // The same first-child emptying loop, removing leftover progress cells from an earlier
            // upgrade display.
            for (; i < ui_RemainTimePanel.childCount; i--, i++)
			{
				GameObject.DestroyImmediate(ui_RemainTimePanel.GetChild(i).gameObject);
			}
			ui_ShengjiText.text = BeanFactory.getLanguageContent(10058);
            // Locked: shows the next level's time, hides the upgrade button, and adds one cell per
            // unlock-condition building row.
            if (SingletonEx<BuildingInfoCtr>.Singleton.Model.isLock)
			{
                ui_TimeText.text = "<color=white>"+BeanFactory.getLanguageContent(10033)+"</color>  "+ToolsEx.CoverttoCountdown(nextLvBuildingBean.time);
				ui_ShengjiButton.gameObject.SetActive(false);
				ui_lockTip.gameObject.SetActive(true);
				ui_LockConditionListView.gameObject.SetActive(true);
                ui_lockCondition.gameObject.SetActive(true);

				ui_lockConditionTitle.text = (BeanFactory.getLanguageContent(10034)+": ");
                ZUITools.FixTextBoundsToItsContent(ui_lockConditionTitle, true, false, 0f);
				List<int> conditionList = new List<int>(getConditionIds(curbuildingBean.t_id));
				for(int m = 0;m<conditionList.Count;m++)
				{
                    Data.Beans.t_buildingBean conditionBean = BeanFactory.getBuildingInfoBean(conditionList[m]);
					GameObject cell = GameObject.Instantiate(ui_lockCondition.gameObject);
					cell.SetActive(true);
					cell.transform.SetParent(ui_LockConditionPanel);
					cell.transform.localScale = Vector3.one;
					cell.transform.localPosition = Vector3.zero;
                    LockConditionComp upgraderesCom = new LockConditionComp();
					upgraderesCom.DoStart(cell,conditionBean);
				}
				float offest = ui_LockConditionListView.GetOffset();
				ui_LockConditionListView.ReListChildern();
				ui_LockConditionListView.Reposition(true,true);
				ui_LockConditionListView.GotoOffset(offest);
				ui_LockConditionListView.gameObject.getComponent<ScrollRect>().horizontal = false;
			}
			else if(isMaxLv)
			{
				ui_ShengjiButton.gameObject.SetActive(false);
				ui_TimeText.text = BeanFactory.getLanguageContent(10035);
			}
			else
			{
                 ui_TimeText.text = "<color=white>"+BeanFactory.getLanguageContent(10033)+"</color>  "+ToolsEx.CoverttoCountdown(nextLvBuildingBean.time);
				// The greying follows resIsSatisfy, which displayResCondition has just computed.
				if(!resIsSatisfy)
				{
					//等级条件满足，但是资源条件不满足，升级按钮置灰
					ToolsExEVDATO.ImageGreyToggle(ui_ShengjiButton.gameObject.GetComponent<Image>(),true);
				}
				else
				{
					ToolsExEVDATO.ImageGreyToggle(ui_ShengjiButton.gameObject.GetComponent<Image>(),false);
				}
			}
		}
		else  //  curbulidEvent开始计时
		{
            ui_UpgradeDes.text = BeanFactory.getLanguageContent(20233);
            ui_CurLvText.text = "Lv. "+curbuildingBean.level;
            ui_NextLvText.text = "Lv. "+nextLvBuildingBean.level;

			ui_UpgradingPanel.gameObject.SetActive(true);
			ui_CancelButton.gameObject.SetActive(true);
			ui_tiaojianListView.gameObject.SetActive(false);
			ui_ShengjiText.text = BeanFactory.getLanguageContent(10059);
			ui_MoneyIcon.gameObject.SetActive(true);
			ui_MoneyNum.text = string.Empty;

			long perTime = 0;
			// totalTime and remainTime are in milliseconds. For example, start 0, end 120000 and
			// 90000 left give throughTime 30 s, ten cells of 12000 ms, a 90 s countdown and a
			// timer ticking updateTime each second.
			totalTime = (curbuildEvent.endTime-curbuildEvent.startTime);
			remainTime = (curbuildEvent.endTime-TimeUtils.currentMilliseconds());
			throughTime = (int)(totalTime -remainTime)/1000;
			perTime = totalTime/10;
            ui_TimeText.text = "<color=white>"+BeanFactory.getLanguageContent(10033)+"</color>  "+ToolsEx.CoverttoCountdown((int)(remainTime/1000));
			showRemainProgressBar(perTime,throughTime);
            timeId = SingletonBase<TimeInfoMgr>.Singleton.AddTimer(1.0f,updateTime,(int)remainTime/1000);
            ui_TimeText.text = "<color=white>"+BeanFactory.getLanguageContent(10033)+"</color>  "+ToolsEx.CoverttoCountdown((int)remainTime/1000);
			// Shows the instant-finish cost and greys the button when tokens fall short.
			displayMoney();
		}
	}

	private void showRemainProgressBar(long perTime,int throughtime)
	{
		// Stops and drops the old cells and empties the panel. It then creates ten cells, where
		// cell j starts at perTime*j and spans perTime, each given the elapsed seconds.
		ui_RemainTimeListView.gameObject.SetActive(true) ;
		for (int k = 0; k < timeCells.Count; k++)
		{
			timeCells[k].stopTimer();
		}
		timeCells.Clear();
		//切换语言的时候  children是越来越大的，只能销毁了
		int i =0;
        for (; i < ui_RemainTimePanel.childCount; i--, i++)
		{
			GameObject.DestroyImmediate(ui_RemainTimePanel.GetChild(i).gameObject);
		}

		for(int j=0;j<10;j++)
		{
			GameObject cell = GameObject.Instantiate(ui_TimeCell.gameObject);
			cell.SetActive(true);
			cell.transform.SetParent(ui_RemainTimePanel);
			cell.transform.localScale = Vector3.one;
			cell.transform.localPosition = Vector3.zero;
			TimeCellComponent timeCom = new TimeCellComponent();
			timeCom.DoStart(cell.transform,perTime*j,perTime,throughtime);
			timeCells.Add(timeCom);
		}
		//ScrollView回到默认位置
		UIScrollRectEx slist = ui_RemainTimeListView.gameObject.GetComponent<UIScrollRectEx>();
		float offest = slist.GetOffset();
		slist.ReListChildern();
		slist.Reposition(true,true);
		slist.GotoOffset(offest);
	}

	private string panduanRes(int needNum,int curNum)
	{
		// Formats "need/have". A zero need becomes "---/have", and a shortfall such as 500 needed
		// with 300 held gives "500/300" and clears resIsSatisfy. A met need keeps the flag as it
		// was.
		string result = string.Empty;
		if (needNum == 0)
		{
			result = "---"+"/"+ curNum;
		}
		else if (needNum > curNum)
		{
			result = needNum.ToString()+ "/"+ curNum;
			resIsSatisfy = false;
		}
		else
		{
			result = needNum.ToString()+ "/"+ curNum;
		}

		return result;
	}

    /// <summary>
    /// Splits the row's unlockCondition on ';' into building ids, so "60101;60201" gives [60101,
    /// 60201]. An empty value gives an empty list; Convert.ToInt32 throws FormatException on a
    /// non-numeric part.
    /// </summary>
    private List<int> getConditionIds(int buildingId)
    {
        List<int> ids = new List<int>();

        t_buildingBean bean = BeanFactory.getBuildingInfoBean(buildingId);

	    string conditionId = bean.unlockCondition;
        if (!StringExtension.isNullOrEmpty(conditionId))
		{
            string [] tempSiege = conditionId.Split(';');
            for (int i = 0; i < tempSiege.Length; i++)
            {
                int tempInt = System.Convert.ToInt32(tempSiege[i]);
                ids.Add(tempInt);
            }
        }
        return ids;
    }

    #endregion

	#region 升级,取消升级,显示本地倒计时,
	/// <summary>
	/// Advances the elapsed seconds. Once past total/1000 it stops the timer and shows zeros;
	/// otherwise it shows total/1000 minus elapsed, for example 120 - 31 = 89. displayMoney runs on
	/// every tick, so the cost follows the remaining time.
	/// </summary>
	private void updateTime()
	{
		throughTime+=1;
		if(throughTime>totalTime/1000)
		{
			ui_TimeText.text = "<color=white>"+BeanFactory.getLanguageContent(10033)+"</color>  "+"00:00:00";
			SingletonBase<TimeInfoMgr>.Singleton.StopTimer(timeId);
		}
		else
		{
			ui_TimeText.text = "<color=white>"+BeanFactory.getLanguageContent(10033)+"</color>  "+ToolsEx.CoverttoCountdown((int)(totalTime/1000-throughTime));
		}
		displayMoney();
	}

	private void displayMoney()
	{
		int needSecond = 0;
		// The cost comes from the remaining seconds. When it exceeds user.token, the number turns
		// red and the upgrade button is greyed.
		needSecond = (int)(totalTime/1000- throughTime);
		num = ToolsEx.getUpgradeNeedMoney(needSecond);
		if( num > SingletonEx<DataMgr>.Singleton.user.token)
		{
			ui_MoneyNum.text = "<color=#FF0707>"+ num.ToString()+"</color>";
			ToolsExEVDATO.ImageGreyToggle(ui_ShengjiButton.gameObject.GetComponent<Image>(),true);
		}
		else
		{
			ui_MoneyNum.text = num.ToString();
			ToolsExEVDATO.ImageGreyToggle(ui_ShengjiButton.gameObject.GetComponent<Image>(),false);
		}
	}

	private void cancelUpgrade()
	{
		// Table row 44 is divided by 100 in integer math (5000 gives 50) and formatted into text
		// 10141. OK goes to querenCancel.
		t_anythingBean sceondBean = BeanFactory.getAnythingBean(44);
		string surCancclContent = string.Format(BeanFactory.getLanguageContent(10141),(sceondBean.value/100));
		SingletonEx<CommonCtr>.Singleton.ShowThirdView(BeanFactory.getLanguageContent(10066),surCancclContent,PopupBtnType.DoubleBtn,
            okHandle: querenCancel,
            cancelHandle: null
        );
	}
	 
	private void querenCancel()
	{
		// Only sends the cancel; the view changes when refreshView receives the resulting event.
		SingletonEx<BuildingInfoCtr>.Singleton.upgradeBuild(CityBuildHandleType.cityBuildCancel);
	}

	private void onShengji()
	{
		// While an upgrade runs, this button finishes it at once for num tokens, gated by
		// ShowIsCanUseToken, and shows the guide mask.
		if(curbuildEvent != null)    //立刻完成
		{
			if(!ToolsEx.ShowIsCanUseToken(num))
			{
				return;
			}
            SingletonEx<BuildingInfoCtr>.Singleton.upgradeBuild(CityBuildHandleType.cityBuildComplete);
            SingletonEx<GuideCtr>.Singleton.displayMask(true);
		}	
		else    //升级
		{
			// At max level or while locked, the press does nothing.
			if(isMaxLv || SingletonEx<BuildingInfoCtr>.Singleton.Model.isLock)
			{
				return;
			}

			if(!resIsSatisfy)
			{
				//飘字提示条件不足
				SingletonEx<CommonCtr>.Singleton.view.AddNotify(BeanFactory.getLanguageContent(10032), 2, true);
			}
			else
			{
			    SingletonEx<GuideCtr>.Singleton.dispatchNextGuide("64");
				// If free builds are below table row 42, the upgrade goes ahead directly.
				// Otherwise, when paid builds reach row 43, a single-button notice is shown. Below
				// that limit, the cost comes from row 49 plus the paid count (1 paid reads row 50)
				// and is checked against user.Coin when OK is pressed.
				int freeNum = SingletonEx<DataMgr>.Singleton.getCurCityBuildEventFreeNum(SingletonEx<BuildingInfoCtr>.Singleton.Model.cityId);
                int notFreeNum = SingletonEx<DataMgr>.Singleton.getCurCityBuildEventNotFreeNum(SingletonEx<BuildingInfoCtr>.Singleton.Model.cityId);	
                if (freeNum < BeanFactory.getAnythingBean(42).value)
				{
					querenShengji();
				}
				else   
				{
                    if (notFreeNum >= BeanFactory.getAnythingBean(43).value) 
					{
                        SingletonEx<CommonCtr>.Singleton.ShowThirdView(BeanFactory.getLanguageContent(20001),BeanFactory.getLanguageContent(10065), PopupBtnType.SingleBtn);
					}
					else
					{
						//"有空位置，是否愿意花费msg钻石加快升级?"
                        int typeIndex = 49+notFreeNum;
                        int costNum = BeanFactory.getAnythingBean(typeIndex).value;
                        string content = string.Format(BeanFactory.getLanguageContent(10067), costNum.ToString());

                        SingletonEx<CommonCtr>.Singleton.ShowThirdView(BeanFactory.getLanguageContent(10066), content, PopupBtnType.DoubleBtn,
                             okHandle:()=>{
                                if (costNum > SingletonEx<DataMgr>.Singleton.user.Coin)
                                {
                                    //显示金币不足
                                    SingletonEx<CommonCtr>.Singleton.view.AddNotify(BeanFactory.getLanguageContent(20056), 2, true);
                                }
                                else
                                {
                                     querenShengji();
                                }
						    },
                            cancelHandle: null           
                         );
					}	
				}
			}
		}
	}
		
	private void querenShengji()
	{
        // Disabled to block repeat presses until refreshView re-enables it on the next build
        // event.
        ui_ShengjiButton.enabled = false;
		SingletonEx<BuildingInfoCtr>.Singleton.upgradeBuild(CityBuildHandleType.cityBuildUpgrade);
	}
	#endregion
}
