/*
 * Fills one city's detail panel from a CityTroopItem. DoStart binds three buttons, and initData
 * (which must follow it) stores the item, writes the stat lines and troop list, then sets six
 * fixed icons. Stat lines join a shared format string with labels and values from DataMgr,
 * CityBuff and the guard bean. ZhuJiDi and FenJiDi show reserve counts and a durability maximum
 * that includes the buff, while other types show zero reserves and only the base maximum. The
 * buttons either push the building tree view or replace the view with the building interface
 * focused on this city and move the map to it.
 */
using UnityEngine;
using UnityEngine.UI;
using Message;
using ProtoBuf;
using BestHTTP.JSON;
using SimpleJson;

public class CityInfoComp : ComponentEx
{
    public Image ui_PlayerIcon;//城警
    public Image ui_LocationIcon;//定位
    public Image ui_BingliIcon;//城市兵力
    public Image ui_YubeibingIcon;//预备兵
    public Image ui_ShouchengIcon;//守城
    public Image ui_NaijiuIcon;//耐久度
    public Button ui_SheshiButton;//进入建筑树
    public Text ui_SheshiText;
    public Button ui_SkipButton;//点击城市跳转到本图相应位置
    public Button ui_CityInfo;
    public Text ui_CityNameText;//城市名称
    public Text ui_LocationText;//定位城市所在具体的位置
    public Text ui_BingliText;//城市兵力
    public Text ui_YubeibingText;//预备兵
    public Text ui_ShouchengText;//守城
    public Text ui_NaijiuText;//耐久度
    public Transform ui_TroopsScrollView;
    public Transform ui_TroopItem;

    /// <summary>
    /// Set by initData. Every display step and button handler reads it, so it must be assigned
    /// before any click arrives.
    /// </summary>
    CityTroopItem curCityInfo;
    public GameObject curObj;

    /// <summary>
    /// Created on the first initData and reused afterwards, so a pooled panel shown for another
    /// city only reloads data.
    /// </summary>
    TroopsListComponent troopList;

    public void DoStart(GameObject go)
    {
        AutoSetGoProperty(this, go);
        // Kept so the list component can reparent and position this panel's root when mounting it.
        curObj = go;
        // Listeners are cleared before adding so a panel reused from a pool does not accumulate
        // duplicate handlers.
        ui_SheshiButton.onClick.RemoveAllListeners();
        ui_SkipButton.onClick.RemoveAllListeners();
        ui_CityInfo.onClick.RemoveAllListeners();
        ui_SheshiButton.onClick.AddListener(openBuildingTree);
        ui_SkipButton.onClick.AddListener(openBuildingInterface);
        // Clicking the info area does the same as the Sheshi button. displayView turns this off
        // for non-base types.
        ui_CityInfo.onClick.AddListener(openBuildingTree);

    }
    public void initData(CityTroopItem cityInfo)
    {
        curCityInfo = cityInfo;
        ui_SheshiText.text = BeanFactory.getLanguageContent(10026);

        // Both display steps read curCityInfo, so the assignment above must come first.
        displayView();
        displayTroop();

        Res.Singleton.SetImageSprite(ui_PlayerIcon, BeanFactory.getIconNameBeanById(8).pic);//城警
        Res.Singleton.SetImageSprite(ui_LocationIcon, BeanFactory.getIconNameBeanById(61).pic);//定位
        Res.Singleton.SetImageSprite(ui_BingliIcon, BeanFactory.getIconNameBeanById(62).pic);//城市兵力
        Res.Singleton.SetImageSprite(ui_YubeibingIcon, BeanFactory.getIconNameBeanById(21).pic);//预备兵
        Res.Singleton.SetImageSprite(ui_ShouchengIcon, BeanFactory.getIconNameBeanById(63).pic);//守城
        Res.Singleton.SetImageSprite(ui_NaijiuIcon, BeanFactory.getIconNameBeanById(64).pic);//耐久度
    }

    //显示城市信息
    void displayView()
    {
        // The type resolved from the element id picks between the base branch and the others
        // below.
        TileTypeEnum cityType = RegionMapManager.Singleton.GetMapElementTypeById(curCityInfo.city.elementType);
        //城市名称
        ui_CityNameText.text = curCityInfo.city.getCityName();
        //具体位置
        ui_LocationText.text = "(" + curCityInfo.city.coord.x + "," + curCityInfo.city.coord.y + ")";
        //城市兵力
        ui_BingliText.text = string.Format(BeanFactory.getLanguageContent(20334), BeanFactory.getLanguageContent(10029)) + "  " + SingletonEx<CityViewCtr>.Singleton.jisuanbingli(curCityInfo);
        //守城兵力
        Message.CityBuff cityinfo = SingletonEx<DataMgr>.Singleton.getCityBuff(curCityInfo.city.uId);
        //耐久度
        int curNai = SingletonEx<DataMgr>.Singleton.getMapTileDurability(curCityInfo.city.starId, curCityInfo.city.coord);
        Data.Beans.t_guardBean guardinfo = BeanFactory.getGuardBean(curCityInfo.city.elementType);

        if (cityinfo != null)
        {
            // Shows the buff's defenseTroops. Without a buff, the literal 0 is shown instead.
            ui_ShouchengText.text = string.Format(BeanFactory.getLanguageContent(20334), BeanFactory.getLanguageContent(10221)) + "  " + cityinfo.defenseTroops;//守城
        }
        else
        {
            ui_ShouchengText.text = string.Format(BeanFactory.getLanguageContent(20334), BeanFactory.getLanguageContent(10221)) + "  0";//守城
        }

        if (cityType == TileTypeEnum.ZhuJiDi || cityType == TileTypeEnum.FenJiDi)
        {
            // The Sheshi button is hidden in both branches, so here the building tree opens only
            // through the enabled ui_CityInfo.
            ui_SheshiButton.gameObject.SetActive(false);
            ui_CityInfo.enabled = true;
            //预备兵
            ui_YubeibingText.text = string.Format(BeanFactory.getLanguageContent(20334), BeanFactory.getLanguageContent(10025)) + "  " + SingletonEx<DataMgr>.Singleton.getCityRecruitNum(curCityInfo.city) + "/" + (cityinfo != null ? cityinfo.reserveLimit.ToString() : "0");
            //耐久度

            int elementBaseNum = 0;//地图基本耐久
            if (guardinfo != null)
            {
                elementBaseNum = guardinfo.durability;
            }
            // Example: a centerDurability of 200 plus a guard durability of 1000 gives a maximum
            // of 1200, shown as "curNai/1200". Without a buff, the maximum is the base value
            // alone.
            int nidu = (cityinfo != null ? cityinfo.centerDurability : 0) + elementBaseNum;
            ui_NaijiuText.text = string.Format(BeanFactory.getLanguageContent(20334), BeanFactory.getLanguageContent(10028)) + "  " + curNai + "/" + nidu;
        }
        else
        {
            ui_SheshiButton.gameObject.SetActive(false);
            // Non-base types get no clickable info area, a reserve count of 0 and only the guard
            // durability as the maximum.
            ui_CityInfo.enabled = false;
            //预备兵
            ui_YubeibingText.text = string.Format(BeanFactory.getLanguageContent(20334), BeanFactory.getLanguageContent(10025)) + "  " + 0;
            //耐久度
            ui_NaijiuText.text = string.Format(BeanFactory.getLanguageContent(20334), BeanFactory.getLanguageContent(10028)) + "  " + curNai + "/" + (guardinfo != null ? guardinfo.durability : 0);
        }
    }

    //展示军队
    void displayTroop()
    {
        // A fresh group built with -1 supplies its cityTroop list as curStarCities. This replaces
        // the model's list every time a panel is shown.
        CityTroopGroup cicinfo = new CityTroopGroup(-1);
        SingletonEx<BuildingInterfaceCtr>.Singleton.Model.curStarCities = cicinfo.cityTroop;

        if (troopList == null)
        {
            troopList = new TroopsListComponent();
            troopList.DoStart(ui_TroopsScrollView.transform, ui_TroopItem);
        }
        // showData runs on every initData, so the reused list always reflects the current city.
        troopList.showData(curCityInfo);
    }

    void openBuildingTree()
    {
        City info = curCityInfo.city;
        TileTypeEnum cityType = RegionMapManager.Singleton.GetMapElementTypeById(info.elementType);

        //只有主基地和分基地显示
        if (cityType == TileTypeEnum.ZhuJiDi || cityType == TileTypeEnum.FenJiDi)
        {
            // The building list and the city are placed on the controller before the push. The
            // push callback hides the region map.
            SingletonEx<BuildingTreeCtr>.Singleton.SetBuildingList(curCityInfo.city.buildingList);
            SingletonEx<BuildingTreeCtr>.Singleton.Model.city = curCityInfo.city;
            SingletonTemplate<UIMgr>.Singleton.PushView<BuildingTreeView>(true, LoadingType.invalid, view =>
            {
                SingletonEx<RegionMapviewCtr>.Singleton.isHideMap(true);
            });
        }
    }

    /// <summary>
    /// Configures MapBuildInfoCtr with the city's star id and coordinate as a YaoSai detail
    /// request, then pushes MapBuildInfoView with a callback that hides the region map.
    /// </summary>
    void EnterYaoSai()
    {
        int star = curCityInfo.city.starId;
        Vector2 coord = curCityInfo.city.coord.pointToVec2();

        SingletonEx<MapBuildInfoCtr>.Singleton.setModel(star, coord, MapBuildInfoHandleType.detailInfo, MapBuildType.YaoSai);
        SingletonTemplate<UIMgr>.Singleton.PushView<MapBuildInfoView>(true, LoadingType.invalid, view =>
        {
            SingletonEx<RegionMapviewCtr>.Singleton.isHideMap(true);
        });
    }

    void openBuildingInterface()
    {
        // Hides the glass effect and the map before the view swap. The callback given to
        // ReplaceView shows the map again.
        SingletonEx<RegionMapviewCtr>.Singleton.hideGlassEffect();
        SingletonEx<RegionMapviewCtr>.Singleton.isHide(true);

        CityTroopGroup cicinfo = new CityTroopGroup(-1);
        SingletonEx<BuildingInterfaceCtr>.Singleton.Model.curStarCities = cicinfo.cityTroop;
        // Finds this city's index by uId. If nothing matches, curIndex keeps its previous value.
        for (int i = 0, count = cicinfo.cityTroop.Count; i < count; i++)
        {
            if (curCityInfo.city.uId == cicinfo.cityTroop[i].city.uId)
            {
                SingletonEx<BuildingInterfaceCtr>.Singleton.Model.curIndex = i;
                break;
            }
        }
        //打开集结界面
        SingletonTemplate<UIMgr>.Singleton.ReplaceView<BuildingInterfaceView>(true, LoadingType.invalid, view =>
        {
            SingletonEx<RegionMapviewCtr>.Singleton.isHide(false);
        });
        //把地图跳转至指定城市
        RegionMapManager.Singleton.toPositionToCoordinate(new Vector2(curCityInfo.city.coord.x, curCityInfo.city.coord.y), () =>
        {
        });
    }
}

[System.Serializable]
public class isUnsedYubeibing
{
    public int isUsed;
}
