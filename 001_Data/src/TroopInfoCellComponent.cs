/*
 * Shows one troop slot of a city in the building screen. showData takes the troop at the given
 * index, shows its soldier count and stationed or away status, and greys out the hero unless its
 * status is wait. kengweiIsLock uses the city's tile type to decide whether the slot can be
 * clicked. A click opens the army configuration view at this troop's army index. For a troop that
 * is outside this city, the click moves to the city it is in.
 */
using UnityEngine;
using UnityEngine.UI;
using Message;
using Data.Beans;
using Data;

public class TroopInfoCellComponent : ComponentEx
{
	public Button ui_TroopInfoButton;
	public Transform ui_HeroItem;
	public Text ui_TroopStatusText;
	public Text ui_SoldierNumText;
	public Image ui_SoldierIconImage;

	private int curIndex;
	private TroopHeroInfoComponent soldierCellComp;
	private TroopItem curTroopItem;
	private CityTroopItem curCityTroopItem;
	private TroopStatusDisplayType disType;
	public GameObject curGo;
	
	public void DoStart(GameObject go)
	{
		curGo = go;
		this.AutoSetGoProperty(this, go);
	}

	public void showData(CityTroopItem cityTroopItem, int index)
	{
		curIndex = index;
		curCityTroopItem = cityTroopItem;
		// The index must be valid for cityTroopItem.troops, because the entry is read without a
		// bounds check.
		curTroopItem = cityTroopItem.troops[curIndex];
		ui_TroopInfoButton.onClick.RemoveAllListeners();
		ui_TroopInfoButton.onClick.AddListener(onClick);

		ui_SoldierNumText.text = curTroopItem.totalSoldier + "";

		// The display type becomes outstation only when the troop's home city differs from the
		// city this list belongs to.
		if(cityTroopItem != null && curTroopItem.troop != null && cityTroopItem.city.uId != curTroopItem.troop.cityId)
		{
			disType = TroopStatusDisplayType.outstation;
		}
		else
		{
			disType =  TroopStatusDisplayType.birthplace;
		}

		if(curTroopItem.troop != null)
		{
			if(curTroopItem.troop.cityId == curTroopItem.cityId)
			{
				ui_TroopStatusText.text = curTroopItem.statusText(TroopStatusDisplayType.birthplace);
			}
			else
			{
				ui_TroopStatusText.text = curTroopItem.statusText(TroopStatusDisplayType.outstation);
			}
		}
		
		// With no hero data, the slot shows no count, status or soldier icon.
		if(curTroopItem.showHeroData == null)
		{
			ui_SoldierNumText.gameObject.SetActive(false);
			ui_TroopStatusText.gameObject.SetActive(false);
			ui_SoldierIconImage.gameObject.SetActive(false);
		}
		else
		{
			ui_SoldierNumText.gameObject.SetActive(true);
			ui_TroopStatusText.gameObject.SetActive(true);
			ui_SoldierIconImage.gameObject.SetActive(true);
		}
		soldierCellComp = new TroopHeroInfoComponent();
		soldierCellComp.DoStart(ui_HeroItem.gameObject);
		
		soldierCellComp.showData(curTroopItem.showHeroData,TroopHeroInfoComponent.TroopHeroInfoType.normal);
		kengweiIsLock();


		// An empty slot keeps its hero item in color. A filled slot is greyed whenever its status
		// for this display type is anything other than wait.
		if(curTroopItem.troop == null)
		{
			ui_HeroItem.gameObject.setToGrayIncludeChilds<Image>(false);
			ui_HeroItem.gameObject.setTextToGrayIncludeChilds(false);
		}
		else
		{
			ui_HeroItem.gameObject.setToGrayIncludeChilds<Image>(curTroopItem.getStatus(disType) != HeroStatusType.wait);
			ui_HeroItem.gameObject.setTextToGrayIncludeChilds(curTroopItem.getStatus(disType) != HeroStatusType.wait);
			ui_HeroItem.gameObject.setToGray(false);
		}
	}

	/// <summary>
	/// On the two base tile types, slots past the city's troop count are disabled. With troopsCount
	/// 3, indices 0 to 2 stay clickable, while index 3 gives 3 &gt; 2, disables the button and
	/// passes false. The three outpost types change the type text instead.
	/// </summary>
	private void kengweiIsLock()
	{
		bool isLock = true;
		TileTypeEnum type = RegionMapManager.Singleton.GetMapElementTypeById(curCityTroopItem.city.elementType);
		if( type == TileTypeEnum.FenJiDi  ||  type == TileTypeEnum.ZhuJiDi)
		{
			if(curIndex > SingletonEx<DataMgr>.Singleton.getCityBuff(curCityTroopItem.city.uId).troopsCount-1)
			{
				isLock = false;
				ui_TroopInfoButton.interactable = false;
			}
			else
			{
				ui_TroopInfoButton.interactable = true;
			}
			
			soldierCellComp.isLock(isLock, curIndex);
		}
		else if(type == TileTypeEnum.BingZhan || type == TileTypeEnum.BaoLei || type == TileTypeEnum.ShaoSuo)
		{
			soldierCellComp.changeTroopTypeText();
		}
		else
		{
			soldierCellComp.isLock(isLock, curIndex);
		}
	}

	/// <summary>
	/// Only redraws the hero part and reapplies the lock state. It relies on showData having
	/// created soldierCellComp first.
	/// </summary>
	public void refreshView()
	{
		soldierCellComp.displayView(curTroopItem.showHeroData);
		kengweiIsLock();
	}

	public void onClick()
	{
		// ArmyConfigCtr receives this city and its filtered troops before the index is looked up,
		// because getIndexByArmy searches that list.
		SingletonEx<ArmyConfigCtr>.Singleton.Model.curCityTroops = SingletonEx<ArmyConfigCtr>.Singleton.filterCityArmy(curCityTroopItem.troops);
		SingletonEx<ArmyConfigCtr>.Singleton.Model.curCity = curCityTroopItem.city;
		int index = SingletonEx<ArmyConfigCtr>.Singleton.Model.getIndexByArmy(curTroopItem.army);
		// If the army is not in the filtered list, the troop is treated as having left the city.
		// With 2 filtered troops, an index of 2 takes this branch.
		if(SingletonEx<ArmyConfigCtr>.Singleton.Model.curCityTroops.Count == 0 || SingletonEx<ArmyConfigCtr>.Singleton.Model.curCityTroops.Count <= index || index < 0)
		{
			//出城兵
			if(curTroopItem.troop != null)
			{
				// If the building screen is open, it jumps to the city where the troop is now.
				// Otherwise that city is found in curStarCities and the army configuration view
				// opens there.
				if(SingletonEx<BuildingInterfaceCtr>.Singleton.view!=null && SingletonEx<BuildingInterfaceCtr>.Singleton.view.RootObject != null)
				{
					SingletonEx<BuildingInterfaceCtr>.Singleton.toCityCurTroopIn(curTroopItem.troop.curCityId);
				}
				else
				{
					// The search matches curCityId, the troop's present city, and then finds the
					// troop again by troopId to get its index in that city.
					for(int i=0; i<SingletonEx<BuildingInterfaceCtr>.Singleton.Model.curStarCities.Count;i++)
					{
						CityTroopItem cityTroopItem = SingletonEx<BuildingInterfaceCtr>.Singleton.Model.curStarCities[i];
						if(cityTroopItem.city.uId == curTroopItem.troop.curCityId)
						{
							SingletonEx<ArmyConfigCtr>.Singleton.Model.curCityTroops = SingletonEx<ArmyConfigCtr>.Singleton.filterCityArmy(cityTroopItem.troops);
							SingletonEx<ArmyConfigCtr>.Singleton.Model.curCity = cityTroopItem.city;
							for(int j=0; j<cityTroopItem.troops.Count;j++)
							{
								if(cityTroopItem.troops[j].troopId == curTroopItem.troopId)
								{
									index = SingletonEx<ArmyConfigCtr>.Singleton.Model.getIndexByArmy(cityTroopItem.troops[j].army);
									for(int k=0; k<cityTroopItem.troops.Count;k++)
									{
										if(cityTroopItem.troops[k].troopId == cityTroopItem.troops[j].troopId)
										{
											SingletonEx<BuildingInterfaceCtr>.Singleton.openArmyconfigView(index);
											break;
										}
									}
									break;
								}
							}

						}
					}
				}
			}
			return;
		}
		else if(curTroopItem.type != TileTypeEnum.ZhuJiDi && curTroopItem.type != TileTypeEnum.FenJiDi && curTroopItem.troop == null)
		{
			return;
		}
		
		SingletonEx<BuildingInterfaceCtr>.Singleton.openArmyconfigView(index);
	}

}
