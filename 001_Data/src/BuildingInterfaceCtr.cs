/*
 * Controls the building interface screen. It keeps a lazily created model and forwards refresh,
 * close and navigation requests to its view. Almost every view call first checks that view and
 * view.RootObject are non-null, so requests made while the screen is closed do nothing. Init
 * subscribes to the troop and hero list events. Their handlers rebuild Model.curStarCities from a
 * new CityTroopGroup and keep ArmyConfigCtr showing the troops of the matching city.
 */
using UnityEngine;
using UnityEngine.Events;
using Message;
public class BuildingInterfaceCtr : Controller<BuildingInterfaceCtr>
{
	//data define
	//--------------------------------------
	private bool mIsShowing = false;
	public bool IsShowing {
			get {
				return mIsShowing;
			}
			set {
				mIsShowing = value;
			}
	}
	//view define
	//-------------------------------------
	public BuildingInterfaceView view;
	//model define
	//---------------------------------------
	private BuildingInterfaceModel _model;
	//getterand setter
	//--------------------------------------------
	public BuildingInterfaceModel Model {
		// Created on first read, so a null assigned through the setter is replaced by a new model
		// the next time Model is read.
		get {
			if (_model==null)
			{
				_model = new BuildingInterfaceModel();
			}
			return _model;
		}
		set {
			_model = value;
		}
  }
	//通用方法
	//------------------------------------
	public void addQueneEvent<T>(params T[] evts)
	{
		// Redraws the whole queue, but only while the view, its queue list component and its root
		// object all exist.
		if(view != null && view.queneListCom!=null &&  view.RootObject!= null)
		{
			view.disPlayQuene();
		}
	}

	public void removeQueneEvent<T>(params T[] evts)
	{
		if(view != null && view.queneListCom!=null &&  view.RootObject!= null)
		{
			view.disPlayQuene();
		}
	}

	public void reqUpgradeCityBuild(int cityId,int buildTechId, Message.CityBuildHandleType type)
	{
		// DuilieCellComponent calls this with cityBuildComplete when a build is finished early;
		// the packet goes out through the base class sendMessage.
		Message.ReqUpgradeCityBuild pck = new Message.ReqUpgradeCityBuild();
		pck.cityId = cityId;
		pck.buildTechId = buildTechId;
		pck.type = type;
		sendMessage(pck);
	}
	
	public override void Init()
	{
		base.Init();
		// Each listener is removed before it is added, so a repeated Init leaves one registration,
		// provided removal matches the same handler.
		SingletonTemplate<GlobalED>.Singleton.ED.removeListener( (int)EventId.onUpdateYaosaiTroop, updateCityList);
		SingletonTemplate<GlobalED>.Singleton.ED.addListener( (int)EventId.onUpdateYaosaiTroop, updateCityList);

		GlobalED.removeListener(EventId.onUpdateHeroList, refreshView);
		GlobalED.addListener(EventId.onUpdateHeroList, refreshView);
	}

	public void updateCityList(BaseEvent evt)
	{
		if(view != null &&  view.RootObject!= null)
		{
			CityTroopGroup cityTroopgroup = new CityTroopGroup();
			SingletonEx<BuildingInterfaceCtr>.Singleton.Model.curStarCities = cityTroopgroup.cityTroop;
		}
	}

	public void refreshShuhui()
	{
		if(view != null &&  view.RootObject!= null)
		{
			view.refreshShuhui();
		}
	}

	public void refreshView(BaseEvent evt = null)
	{
		// The list is rebuilt before either branch runs, so Model.curStarCities is current even
		// when neither view is open.
		CityTroopGroup cityTroopgroup = new CityTroopGroup();
		SingletonEx<BuildingInterfaceCtr>.Singleton.Model.curStarCities = cityTroopgroup.cityTroop;

		if(view != null &&  view.RootObject!= null)
		{
			view.displayTroopView();
			view.displayDownView();
			// Passes the filtered troops of the city at Model.curIndex to ArmyConfigCtr, so its
			// view matches the city selected here.
			SingletonEx<ArmyConfigCtr>.Singleton.Model.curCityTroops = SingletonEx<ArmyConfigCtr>.Singleton.filterCityArmy(cityTroopgroup.cityTroop[SingletonEx<BuildingInterfaceCtr>.Singleton.Model.curIndex].troops);
			SingletonEx<ArmyConfigCtr>.Singleton.refreshView();
		}
		else if(SingletonEx<ArmyConfigCtr>.Singleton.view!= null && SingletonEx<ArmyConfigCtr>.Singleton.view.RootObject!= null && SingletonEx<ArmyConfigCtr>.Singleton.Model.curCity != null)
		{
			// This screen is closed but the army configuration view is open, so its city is found
			// again by uId, because its position in the fresh list can change.
			int idxInCity = -1;
			for(int i=0; i<cityTroopgroup.cityTroop.Count; i++)
			{
				if(cityTroopgroup.cityTroop[i].city.uId == SingletonEx<ArmyConfigCtr>.Singleton.Model.curCity.uId)
				{
					idxInCity = i;
					break;
				}
			}

			// If that city is no longer in the list, nothing is refreshed.
			if(idxInCity < 0)
				return;

			SingletonEx<ArmyConfigCtr>.Singleton.Model.curCityTroops = SingletonEx<ArmyConfigCtr>.Singleton.filterCityArmy(cityTroopgroup.cityTroop[idxInCity].troops);
			SingletonEx<ArmyConfigCtr>.Singleton.refreshView();
		}
	}

	public void refreshShuhui(Message.EnumResourceType type)
	{
		if(view != null &&  view.RootObject!= null)
		{
			view.refreshShuhui(type);
		}
	}

	public void onBack(UnityAction closeCallback = null)
	{
		if(view != null &&  view.RootObject!= null)
		{
			// The callback is stored before Back runs, so the view has it when it closes.
			view.closeCallback = closeCallback;
			view.Back();
		}
	}

	public void onClose()
	{
		if(view != null &&  view.RootObject!= null)
		{
			view.closeView();
		}
	}

	public void toCityCurTroopIn(int troopCityId)
	{
		if(view != null && view.RootObject != null)
		{
			view.getCurCityIdx(troopCityId);
		}
	}

	public void openArmyconfigView(int index)
	{
		SingletonEx<ArmyConfigCtr>.Singleton.Model.CurIndex = index;
		SingletonTemplate<UIMgr>.Singleton.PushView<ArmyConfigView>(true,
			LoadingType.invalid,
			(UnityAction<View>)((View view)=>{
				SingletonEx<RegionMapviewCtr>.Singleton.isHideMap(true);
			})
			, true);
	}

	public void switchCity(Message.City city)
	{
		if(view != null && view.RootObject != null)
		{
			// Looks up the city's position by uId. If the city is not in the list, the view keeps
			// its current city.
			for(int i=0; i<Model.curStarCities.Count; i++)
			{
				if(city.uId == Model.curStarCities[i].city.uId)
				{
					view.switchCity(i);
					break;
				}
			}
		}
	}

	public void refreshResourse()
	{
		if(view != null &&  view.RootObject!= null)
		{
			view.displayUpPanel();
		}
	}
}
