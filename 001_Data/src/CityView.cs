/*
 * Shows the player's cities in one scroll list: the main base in a CityInfoComp, then separate
 * CityListComp sections for FenJiDi, BingZhan, ShaoSuo and BaoLei, in that order. displayView
 * sorts CityViewCtr's model list into those groups. It creates each section only once per load and
 * then just feeds it new data. refreshView rebuilds the model list on hero-list and
 * building-upgrade events and redraws. Scroll events are passed on to each section, and OnDestroy
 * empties the static CityInfoComp pool together with the ui_TempObj objects that pool holds.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using Data.Beans;

public class CityView : UIView
{
	public Transform ui_CityOverviewView;
	public Transform ui_DownPanel;
	public Text ui_TitleText;
	public Button ui_BackButton;
	public UIScrollRectEx ui_CityListView;
	public Transform ui_CityListPanel;
	public Transform ui_CityListCellPanel;
	public Transform ui_CityInfoPanel;
	public Transform ui_CityCellPanel;
	public Transform ui_TempObj;


	private CityInfoComp MaincityInfoComp;
	private CityListComp fenchengCom;
	private CityListComp bingzhanCom;
	private CityListComp saosuoCom;
	private CityListComp baoleiCom;

	/// <summary>
	/// Registers itself on CityViewCtr so that the controller and the pool can reach this view; the
	/// section fields are reset to null so displayView builds fresh ones for this load.
	/// </summary>
	public override void OnLoadCompleted ()
	{
		base.OnLoadCompleted ();
		AutoSetGoProperty (this);
		SingletonEx<CityViewCtr>.Singleton.view = this;
		RootObject.SetActive(true);
		ui_CityOverviewView.gameObject.getComponent<Canvas>().worldCamera = SingletonEx<CommonCtr>.Singleton.view.ui_Camera_MainUI;
		ui_CityListView.onScolling = this.onScolling;
		MaincityInfoComp = null;
		fenchengCom = null;
		bingzhanCom = null;
		saosuoCom = null;
		baoleiCom = null;
		ui_TitleText.text = BeanFactory.getLanguageContent (10056);
		// The bottom panel is adapted to the screen before the list is built.
		ZUIFixScreen.init (ui_DownPanel);
		displayView ();
		openWithAni ();
	}

	public override void OnDestroy ()
	{
		base.OnDestroy ();
		ui_BackButton.onClick.RemoveListener (Back);
		GlobalED.removeListener(EventId.onUpdateHeroList, refreshView);
		GlobalED.removeListener (EventId.onBuildingUpgrade, refreshView);
		SingletonEx<CityViewCtr>.Singleton.view = null;

		// The i--, i++ pair leaves i at 0, so each pass destroys the first child. DestroyImmediate
		// removes it at once, so childCount falls until the loop ends with no children left.
		for (int i = 0;i < ui_TempObj.childCount;i--, i++)
		{
			GameObject.DestroyImmediate (ui_TempObj.GetChild (i).gameObject);
		}
		// The pool is static and would outlive this view; clearing it together with the destroyed
		// ui_TempObj children keeps it from handing out comps whose objects are gone.
		CityViewModel.cityInfoCompStack.Clear ();

	} 

	public override void AddListener ()
	{
		base.AddListener ();
		ui_BackButton.onClick.AddListener(Back);
		GlobalED.addListener(EventId.onUpdateHeroList, refreshView);
		GlobalED.addListener(EventId.onBuildingUpgrade, refreshView);
	}

	void openWithAni()
	{
		ToolsEx.showViewWithAni (ui_CityOverviewView.gameObject);
	}

	public override void Back ()
	{
		base.Back ();
		SingletonTemplate<UIMgr>.Singleton.PopView ();
	}

	/// <summary>
	/// The default null lets this serve both as a GlobalED listener and as a direct call. It
	/// rebuilds the city list in the model before redrawing.
	/// </summary>
	public void refreshView(BaseEvent evt = null) 
	{
		CityTroopGroup list = new CityTroopGroup(-1);
        SingletonEx<CityViewCtr>.Singleton.Model.curStarCities = list.cityTroop;
		displayView ();
	}

	void displayView()
	{
        List<CityTroopItem> bingzhanCities = new List<CityTroopItem>();
        List<CityTroopItem> fenchengCities = new List<CityTroopItem>();
        List<CityTroopItem> baoleiCities = new List<CityTroopItem>();
        List<CityTroopItem> shaosuoCities = new List<CityTroopItem>();
        CityTroopItem zhujiCity = null;
        // Expects curStarCities to be set before the view loads or refreshes; each city falls into
        // at most one group.
        List<CityTroopItem> city = SingletonEx<CityViewCtr>.Singleton.Model.curStarCities;
        for (int i = 0; i < city.Count; i++)
        {
            CityTroopItem curCity = city[i];
            Message.MapBuildEvent curCityMapBuildEvet = SingletonEx<DataMgr>.Singleton.getMapBuildEvt(curCity.city.starId, curCity.city.coord);
            // A city whose map event is of type build is left out entirely.
            if (curCityMapBuildEvet != null && curCityMapBuildEvet.type == Message.MapBuildEvtType.build)
            {
                continue;
            }
            TileTypeEnum curCityType = RegionMapManager.Singleton.GetMapElementTypeById(curCity.city.elementType);
            // Only one main base is kept: if several match, the last one wins, and if none
            // matches, initData receives null. Other tile types are ignored.
            if (curCityType == TileTypeEnum.ZhuJiDi)
            {
                zhujiCity = curCity;
            }
            else if (curCityType == TileTypeEnum.FenJiDi)
            {
                fenchengCities.Add(curCity);
            }
            else if (curCityType == TileTypeEnum.BingZhan)
            {
                bingzhanCities.Add(curCity);
            }
            else if (curCityType == TileTypeEnum.ShaoSuo)
            {
                shaosuoCities.Add(curCity);
            }
            else if (curCityType == TileTypeEnum.BaoLei)
            {
                baoleiCities.Add(curCity);
            }
        }

		// Sections are created on the first display only and reused on refresh. Creation order is
		// the order in which they are added under ui_CityListPanel.
		if(MaincityInfoComp == null)
		{
			GameObject mainCityInfo = GameObject.Instantiate (ui_CityInfoPanel.gameObject) as GameObject;
			mainCityInfo.SetActive (true);
			mainCityInfo.transform.SetParent (ui_CityListPanel);
			mainCityInfo.transform.localScale = UnityEngine.Vector3.one;
			mainCityInfo.transform.localPosition =UnityEngine.Vector3.zero;
			MaincityInfoComp = new CityInfoComp ();
			MaincityInfoComp.DoStart (mainCityInfo);
		}
        MaincityInfoComp.initData(zhujiCity);


		if(fenchengCom == null)
		{
			fenchengCom = new CityListComp ();
            // Every section gets its own copy of the list-cell template and the info-panel
            // template for its rows.
            fenchengCom.DoStart(createObj(ui_CityListCellPanel.gameObject, ui_CityListPanel), ui_CityInfoPanel);
		}
		fenchengCom.initData (fenchengCities, TileTypeEnum.FenJiDi);


		if(bingzhanCom == null)
		{
			bingzhanCom = new CityListComp ();
            bingzhanCom.DoStart(createObj(ui_CityListCellPanel.gameObject, ui_CityListPanel), ui_CityInfoPanel);
		}
        bingzhanCom.initData(bingzhanCities, TileTypeEnum.BingZhan);

		if(saosuoCom == null)
		{
			saosuoCom = new CityListComp ();
            saosuoCom.DoStart(createObj(ui_CityListCellPanel.gameObject, ui_CityListPanel), ui_CityInfoPanel);
		}
        saosuoCom.initData(shaosuoCities, TileTypeEnum.ShaoSuo);

		if(baoleiCom == null)
		{
			baoleiCom = new CityListComp ();
            baoleiCom.DoStart(createObj(ui_CityListCellPanel.gameObject, ui_CityListPanel), ui_CityInfoPanel);
		}
        baoleiCom.initData(baoleiCities, TileTypeEnum.BaoLei);

		displayAllCity ();


	}

    /// <summary>
    /// Copies the template, activates the copy, and puts it under parent with unit scale at the
    /// local origin.
    /// </summary>
    public GameObject createObj(GameObject o, Transform parent)
	{
        GameObject obj = GameObject.Instantiate(o) as GameObject;
		obj.SetActive (true);
		obj.transform.SetParent (parent);
		obj.transform.localScale = UnityEngine.Vector3.one;
		obj.transform.localPosition =UnityEngine.Vector3.zero;
		return obj;
	}

	public void displayAllCity()
	{
		// Saving and restoring the scroll offset around the relayout keeps a refresh from jumping
		// the list back to the top.
		float offset = ui_CityListView.GetOffset ();
		ui_CityListView.EnableAllChildren ();
		ui_CityListView.ReListChildern ();
		ui_CityListView.Reposition (true, true);
		ui_CityListView.GotoOffset (offset);
	}
		

	/// <summary>
	/// Each section that exists updates itself on every scroll callback.
	/// </summary>
	public void onScolling( )
	{
		if (fenchengCom != null)
		{
			fenchengCom.refreshWhenScroll ();
		}
		if (bingzhanCom != null)
		{
			bingzhanCom.refreshWhenScroll ();
		}
		if (saosuoCom != null)
		{
			saosuoCom.refreshWhenScroll ();
		}
		if (baoleiCom != null)
		{
			baoleiCom.refreshWhenScroll ();
		}
	}
}
