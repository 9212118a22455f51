/*
 * Controller for the city list. It holds the live CityView, set by the view itself while loaded,
 * and creates its CityViewModel lazily on first access. It also sums the soldier count a city
 * shows and lets others ask the view to lay its list out again.
 */
using System.Collections.Generic;
using UnityEngine;
using Data.Beans;

public class CityViewCtr:Controller<CityViewCtr>
{
	public  CityView view;
	private CityViewModel _model;

	public CityViewModel Model {
        get
        {
            if (_model == null)
            {
                _model = new CityViewModel();
            }
            return _model;
        }
        set { _model = value; }
    }

    /// <summary>
    /// Sums totalSoldier over the city's valid troops, leaving out any whose birthplace status is
    /// dispath. For example, troops of 500 and 300 with the 300 dispatched give 500; no troops give
    /// 0.
    /// </summary>
    public int jisuanbingli(CityTroopItem curCityInfo)
    {
        List<TroopItem> curCityCityTroopList = new List<TroopItem>();
        curCityCityTroopList = curCityInfo.getValidTroops();
        int visibleTroopNum = 0;
        for (int i = 0; i < curCityCityTroopList.Count; i++)
        {
            TroopItem curTroopItem = curCityCityTroopList[i];
            if(curTroopItem.getStatus( TroopStatusDisplayType.birthplace) != HeroStatusType.dispath)
            {
                visibleTroopNum += curTroopItem.totalSoldier;
            }
        }
        return visibleTroopNum;
    }

    /// <summary>
    /// Needs a loaded view, since view is null before OnLoadCompleted and after OnDestroy.
    /// </summary>
    public void reDisplayView()
    {
        SingletonEx<CityViewCtr>.Singleton.view.displayAllCity();
    }
}
