/*
 * Fills a territory info panel from a MapTileInfo passed as the first start parameter. It shows
 * name and type labels, resource icons, coordinates, and a durability value over its limit.
 * origin_Start caches the icon group's grid layout and then calls UpdateData, which looks up the
 * land-name bean by the tile's elementType and branches on ranges of its t_id. The location button
 * opens a single-button popup whose confirm callback closes the current view and moves the region
 * map to the stored tile, so curMapTileInfo must already be set when the button is clicked.
 */
using System;
using UnityEngine;
using UnityEngine.UI;
using Message;
using Data.Beans;

public class LingdiComp : ComponentEx
{
    public Text ui_LingdiName;
    public Text ui_LingdiType;
    public Text ui_LingdiResType;
    public Text ui_LingdiNaijiu;
    public Text ui_LocationText;

    public Image ui_ResIcon;

    public Transform ui_ResIconGroup;

    public Button ui_LingdiLocation;

    public ZUIGridLayoutGroup gridGroup;

    public MapTileInfo curMapTileInfo;

    public GameObject curGo;

    /// <summary>
    /// Binds the ui_ fields from the GameObject via AutoSetGoProperty and keeps the root object.
    /// </summary>
    public override void DoStart(GameObject go, params object[] param)
    {
        this.AutoSetGoProperty(this, go, param);
        curGo = go;
    }

    public override void origin_Start(params object[] param)
    {
        base.origin_Start(param);
        // Must run before UpdateData, because the icon group width is computed from this layout's
        // cell size, spacing and padding.
        gridGroup = ui_ResIconGroup.GetComponent<ZUIGridLayoutGroup>();
        // Any other first parameter leaves the panel unfilled.
        if (param != null && param.Length > 0 && param[0] is MapTileInfo)
        {
            UpdateData((MapTileInfo)param[0]);
        }
    }

    void UpdateData(MapTileInfo mapTileInfo)
    {
        // Hides every icon and shows the "--" label first, so icons from a previously shown tile
        // never remain.
        for(int i = 0; i < ui_ResIconGroup.childCount; i++)
        {
            ui_ResIconGroup.GetChild(i).gameObject.SetActive(false);
        }
        displayResIcon(false);
        
        curMapTileInfo = mapTileInfo;
        // Clearing listeners before adding keeps repeated UpdateData calls from stacking popup
        // handlers.
        ui_LingdiLocation.onClick.RemoveAllListeners();
        ui_LingdiLocation.onClick.AddListener(ShowPositionTipView);
        t_landNameBean tileName = BeanFactory.getLandNameBeanById((ushort)mapTileInfo.elementType);
        if ((tileName.t_id >= 120000 && tileName.t_id <= 130008) ||
            (tileName.t_id >= 140000 && tileName.t_id <= 140004)) //城市或中立城市或磁暴机
        {
            // 名字是为每个城市取的名字
            ui_LingdiName.text = mapTileInfo.buildingName;
            ui_LingdiType.text = tileName.name;
        }
        else
        {
            ui_LingdiName.text = tileName.name;
            // 150000 and 160000 repeat the name in the type label; other tiles show their level,
            // e.g. level 3 gives "Lv.3".
            if (tileName.t_id == 150000 || tileName.t_id == 160000 ||
                (tileName.t_id > 120000 && tileName.t_id <= 130008 && tileName.t_id != 130000)) //国王和市长没有等级，议长的营帐也没有等级
            {
                ui_LingdiType.text = tileName.name;
            }
            else
            {
                ui_LingdiType.text = "Lv." + tileName.level;
            }
        }

        // Only ids below 110100 look up an output bean for resource icons.
        if (tileName.t_id < 110100)
        {
            t_outputBean outBean = BeanFactory.getOutputBeanById(curMapTileInfo.elementType);
            if (outBean != null)
            {
                if (!outBean.all.isNullOrEmpty())
                {
                    // Each ';' entry starts with a 1-based item type before '+'; minus one it is
                    // the icon child index, e.g. "2+…" shows child 1. Indices outside the children
                    // are skipped and not counted.
                    string[] reslist = outBean.all.Split(';');
                    displayResIcon(reslist.Length > 0);
                    int index = 0;
                    for (int i = 0; i < reslist.Length; i++) 
                    {
                        string[] sinreslist = reslist[i].Split('+');
                        pbItemType resType = (pbItemType)(Convert.ToInt16(sinreslist[0]) - 1);
                        int idx = (int)resType;
                        if (ui_ResIconGroup.childCount > idx && idx >= 0)
                        {
                            ui_ResIconGroup.GetChild(idx).gameObject.SetActive(true);
                            index++;
                        }
                    }
                    
                    Vector2 cellSize = gridGroup.cellSize;
                    // Counted icons laid out in a column of the grid's cell heights set the width:
                    // 3 icons, height 40, spacing 5, no padding gives 3*40+2*5 = 130. The existing
                    // height is kept.
                    float gridGroupWidth = cellSize.y * index + (index - 1) * gridGroup.spacing.y + gridGroup.padding.top + gridGroup.padding.bottom;
                    Vector2 gridGroupSize = new Vector2(gridGroupWidth, ui_ResIconGroup.rectTransform().sizeDelta.y);
                    ui_ResIconGroup.rectTransform().sizeDelta = gridGroupSize;
                }
            }
        }

        // Shown as "x,y".
        ui_LocationText.text = mapTileInfo.coord.x + "," + mapTileInfo.coord.y;
        //城市和首都 耐久度由城防和城墙组成
        int cityCenterDurability = 0;
        int cityDurability = 0;
        // For these two ids the limit is the city buff's center durability plus the guard bean's
        // durability (0 without a bean), e.g. 5000+2000 shows "value/7000".
        if (tileName.t_id == 120000 || tileName.t_id == 130000 )
        {
            City city = SingletonEx<DataMgr>.Singleton.getCityByCoord(mapTileInfo.starId, mapTileInfo.coord);
            CityBuff buff = SingletonEx<DataMgr>.Singleton.getCityBuff(city.uId);
            cityCenterDurability = buff.centerDurability;
            t_guardBean gBean = BeanFactory.getGuardBean((ushort)city.elementType);
            int guardDurability = 0;
            if (gBean != null)
            {
                guardDurability = gBean.durability;
            }
            cityDurability = cityCenterDurability + guardDurability;
        }
        else if ((tileName.t_id > 120000 && tileName.t_id <= 120008) ||
                (tileName.t_id > 130000 && tileName.t_id <= 130008))
        {
            // Other city ids read the star city's buff cityDurability; with no city found, the
            // tile's own limit is used.
            City city = SingletonEx<DataMgr>.Singleton.getStarCityByCoord(mapTileInfo.starId, mapTileInfo.coord);
            if (city != null)
            {
                CityBuff buff = SingletonEx<DataMgr>.Singleton.getCityBuff(city.uId);
                cityCenterDurability = buff.cityDurability;
                t_guardBean gBean = BeanFactory.getGuardBean((ushort)city.elementType);
                int guardDurability = 0;
                if (gBean != null)
                {
                    guardDurability = gBean.durability;
                }
                cityDurability = cityCenterDurability + guardDurability;
            }
            else
            {
                cityDurability = mapTileInfo.durability.limit;
            }
        }
        else
        {
            cityDurability = mapTileInfo.durability.limit;
        }
        // Current durability over the limit chosen above.
        ui_LingdiNaijiu.text = mapTileInfo.durability.value + "/" + cityDurability;

    }

    /// <summary>
    /// Shows exactly one of the "--" label and the icon group, and resets the label text.
    /// </summary>
    void displayResIcon(bool isDisplay)
    {
        ui_LingdiResType.gameObject.SetActive(!isDisplay);
        ui_LingdiResType.text = "--";
        ui_ResIconGroup.gameObject.SetActive(isDisplay);
    }

    void ShowPositionTipView()
    {
        // Title and message come from language ids; the message is formatted with x and y as
        // strings, and moveToMapTile is the confirm callback.
        SingletonEx<CommonCtr>.Singleton.ShowThirdView<string>(BeanFactory.getLanguageContent(20001), string.Format(BeanFactory.getLanguageContent(10085), curMapTileInfo.coord.x + string.Empty, curMapTileInfo.coord.y + string.Empty),
           PopupBtnType.SingleBtn, null, moveToMapTile, null);
    }

    void moveToMapTile()
    {
        // Closes the top view before moving the map and opening the tile menu at the stored
        // coordinate.
        SingletonTemplate<UIMgr>.Singleton.PopView(false);
        Vector2 curPos = new Vector2(curMapTileInfo.coord.x, curMapTileInfo.coord.y);
        RegionMapManager.Singleton.toPositionToCoordinateAndShowTileMenu(curPos);
    }
}
