/*
 * Drives one row of the build queue. DoStart wires the speed-up button and loads an event through
 * updateData. updateData resets the cell, writes the level title and starts a once-per-second
 * countdown that moves the time slider. The speed-up button opens a two-button popup priced from
 * the remaining seconds. Confirming it asks BuildingInterfaceCtr to complete the build. The cell's
 * Id is "build" plus the event uId, which is the same key DuilieListComponent uses.
 */
using Data.Beans;
using UnityEngine;
using UnityEngine.UI;
using Message;
using Data;

public class DuilieCellComponent : ComponentEx
{
	public enum CellType
	{
		March = 0,
		build = 1
	}

	public Button ui_JiasuButton;
	public Text ui_DuilieTitle;
	public MarchEvent marchEvent;
	public CityBuildEvent cityBuildEvent;
	public Text ui_TimeText;
	public Slider ui_TimeSlider;

	private long timeId = -1;
	private int runTime = 0;
	private long totaltime = 0;
	private long remainTime = 0;
	private string id;
	private CellType type;

	public string Id
	{
		get{return id;}
	}

	public 	CellType Type
	{
		get{return type;}
	}

	public void DoStart<T>(Transform listViewPart, T evt)
	{
		this.AutoSetGoProperty(this,listViewPart.gameObject);
		// The listener is removed before it is added, so a cell that is set up again still calls
		// toJiasu only once per click.
		ui_JiasuButton.onClick.RemoveListener(toJiasu);
		ui_JiasuButton.onClick.AddListener(toJiasu);
		updateData(evt);
	}

	public void toJiasu()
	{
		string jiasuDes = string.Format(BeanFactory.getLanguageContent(10080), ToolsEx.getUpgradeNeedMoney(runTime).ToString());
		SingletonEx<CommonCtr>.Singleton.ShowThirdView<string>(BeanFactory.getLanguageContent(10066), jiasuDes, 
		                                                       PopupBtnType.DoubleBtn, 
		                                                       null, 
		                                                       querenShengji, 
		                                                       null,
		                                                       null,
		                                                       null);
	}

	//确认升级
	private void querenShengji()
	{
		// Only a build event can be completed early, so a cell without one ignores the
		// confirmation.
		if(cityBuildEvent == null)
		{
			return;
		}
		SingletonEx<BuildingInterfaceCtr>.Singleton.reqUpgradeCityBuild(cityBuildEvent.cityId, cityBuildEvent.curCityBuildCId, CityBuildHandleType.cityBuildComplete);
	}

	public void updateData<T>(T evt)
	{
		// The earlier countdown is stopped and every event field is cleared, so a reused cell
		// keeps nothing from its last event.
		TimeInfoMgr.Singleton.StopTimer(timeId);
		cityBuildEvent = null;
		marchEvent = null;
		id = string.Empty;

		string iconName = string.Empty;
		string levelName = string.Empty;
		int level = 0;

		if(evt is MarchEvent)
		{
		}
		else if(evt is CityBuildEvent)
		{
			type = CellType.build;
			cityBuildEvent = evt as CityBuildEvent;
			id = "build"+cityBuildEvent.uId;
			t_iconListBean iconBean = BeanFactory.getIconNameBeanById(18);
			if(iconBean != null)
			{
				iconName = iconBean.pic;
			}

			t_buildingBean lvBean = BeanFactory.getBuildingInfoBean(cityBuildEvent.curCityBuildCId);
			if(lvBean != null)
			{
				levelName = lvBean.name;
				level = lvBean.level;
			}

			totaltime = cityBuildEvent.endTime - cityBuildEvent.startTime;
			remainTime = cityBuildEvent.endTime - TimeUtils.currentMilliseconds();
		}
		
		ui_DuilieTitle.text = "Lv."+level+"  <color=#ffffff>"+levelName+"</color>";

		// runTime counts whole seconds. For a build of 60000 ms with 30000 ms left it starts at
		// 30, and the timer starts only when time remains.
		runTime = (int)remainTime/1000;

		if(remainTime > 0)
		{
			timeId =TimeInfoMgr.Singleton.AddTimer(1f, updateCell, (int)remainTime/1000, string.Empty);
		}

	}

	private void updateCell()
	{
		// If the slider has been destroyed, the timer stops itself instead of updating a missing
		// UI.
		if(ui_TimeSlider == null)
		{
			TimeInfoMgr.Singleton.StopTimer(timeId);
			return;
		}
		runTime -- ;
		if(runTime <= 0)
		{
			TimeInfoMgr.Singleton.StopTimer(timeId);
			ui_TimeSlider.value = 1;
		}
		else
		{
			if(ui_TimeText != null)
			{
				ui_TimeText.text = ToolsEx.CoverttoCountdown(runTime);
			}
			// The slider shows elapsed time over total time. With 60 total seconds and runTime 29
			// after the first tick, it reads 1 - 29/60 ≈ 0.52.
			ui_TimeSlider.value = 1-((float)runTime/(totaltime/1000));
		}
	}

}
