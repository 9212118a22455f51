/*
 * Runs the region map screen. On start it instantiates the map model and registers its camera with
 * the common controller and the world-space UI canvas, then sets map lighting and creates the main
 * interface, ground component, scroll handler and tile menu in that order. Other map code places
 * objects through addToLayer and addTo3DLayer, which pick a container transform and, for layers
 * listed in ui3DLayers, shrink UI objects to world scale. Three troop selection effects are built
 * on first request and parked again by resetTroopSelect. Back input closes an open panel before
 * quitting the game.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using LitJson;
using ArrayList = System.Collections.ArrayList;
using FullInspector;
using UnityEngine.UI;
using DG.Tweening;

public class RegionMapview : UIView
{
    #region 地图进出视角的类
    public MapTile curTile;

    #endregion

    /// <summary>
    /// UI
    /// </summary>

    public Transform ui_MainInterfaceView;
    public MainInterfaceView mainUI;
    public Transform ui_RegionMapMono;

    public Transform uf_Main_Camera;
    public Camera mapCamera;
    public Transform ui_MainViewPos;
    public Transform ui_MapTile;
    public Transform ui_infoTile;
    public Transform ui_SmallMap;
    public Transform ui_mapMark;

    #region 3D层级
    /// <summary>
    /// Layers listed here count as 3D-presented UI; addToLayer gives objects on them the UIMap
    /// layer and a 0.01 scale, and every other layer gets scale one.
    /// </summary>
    public EnumMapLayer[] ui3DLayers = new EnumMapLayer[0];
    public Transform uf_tile3D;
    public Transform uf_groundLayer;
    #endregion

    #region UI层级
    public Transform ui_groundLayer;
    public Transform ui_tileInfoTagLayer;

    #endregion

    /// <summary>
    /// Backing fields for the selection effects; they stay null until the matching property is
    /// first read, so reading a property creates the effect.
    /// </summary>
    private GameObject mTroopSelectedOwn;
    private GameObject mTroopSelectedUnion;
    private GameObject mTroopSelectedOther;


    private GameObject ue_TroopSelectedOwn
    {
        get
        {
            if (mTroopSelectedOwn == null)
            {
                // The effect asset name comes from a config bean's text; the instance is lifted
                // slightly above local zero, and resetTroopSelect restores that height when it
                // parks the effect.
                mTroopSelectedOwn =
                    Res.Singleton.InstantiateCEffect(BeanFactory.getAnythingBean(179).text);
                mTroopSelectedOwn.transform.setLocalY(0.1f);
            }

            return mTroopSelectedOwn;
        }
    }

    public GameObject ue_TroopSelectedUnion
    {
        get
        {
            if (mTroopSelectedUnion == null)
            {
                mTroopSelectedUnion =
                    Res.Singleton.InstantiateCEffect(BeanFactory.getAnythingBean(180).text);
                mTroopSelectedUnion.transform.setLocalY(0.1f);
            }

            return mTroopSelectedUnion;
        }
    }

    public GameObject ue_TroopSelectedOther
    {
        get
        {
            if (mTroopSelectedOther == null)
            {
                mTroopSelectedOther =
                    Res.Singleton.InstantiateCEffect(BeanFactory.getAnythingBean(181).text);
                mTroopSelectedOther.transform.setLocalY(0.1f);
            }

            return mTroopSelectedOther;
        }
    }

    #region 地图行军路线

    public Transform ui_MapUI3D;

    public Transform ui_marchProgress;
    public Transform ui_marchPathItem;

    public Transform ui_marchPathLayer;
    public Transform ui_marchSoldierLayer;
    public Transform ui_marchUILayer;

    public Transform ui_marchFlagLayer;
    public Transform ui_marchEventHandleLayer;

    public Transform ui_marchCountDownLayer;
    public Transform ui_marchEventNumLayer;

    public Transform ui_mapMenulayer;

    public Transform ui_curMarchTroopPos;

    public UnityEngine.UI.Image ui_marchFlag;

    public Transform ui_marchEvtTile;

    public Transform ui_MarchInfo;

    #endregion

    #region 跳转指引线

    public LineRenderer uf_preMarchPath;

    #endregion

    #region 打开世界战力

    public Image ue_avoidFight;

    #endregion

    #region 操作相关

    #region 临时地图摄像机

    public Transform uf_tempMapCamera;

    #endregion

    #region 其他地图对象

    public Transform uf_CenterObj;

    #endregion
    #endregion

    private int ID = 1;


    /// <summary>
    /// 是否是第一次检测本地地图
    /// </summary>
    public bool IsFirstCheckEvent { get; private set; }

    public RegionMapScrollMono mapScroll;
    public override void OnLoadCompleted()
    {
        // The view is handed to the controller before the base load handling runs, so controller
        // code can reach it from that point on.
        SingletonEx<RegionMapviewCtr>.Singleton.view = this;
        base.OnLoadCompleted();
        AutoSetGoProperty(this);
        // Broadcasts the current guide ids on the global dispatcher once loading has finished.
        SingletonTemplate<GlobalED>.Singleton.ED.dispatchEvent(5000001, SingletonEx<GuideCtr>.Singleton.currGuideIds);

    }

    public Canvas ui_RegionMap;
    public Transform ui_menuLayer;
    public override void origin_Start()
    {
        base.origin_Start();

        this.IsFirstCheckEvent = true;

        // Template objects are hidden here so that only clones made from them show on the map.
        ui_MarchInfo.gameObject.SetActive(false);
        ui_infoTile.gameObject.SetActive(false);
        ui_MapTile.gameObject.SetActive(false);
        ui_marchPathItem.gameObject.SetActive(false);

        ui_RegionMap.worldCamera = SingletonEx<CommonCtr>.Singleton.GetUICamera(UICameraEnum.Camera_MainUI);

        // Needs ui_marchPathLayer to be assigned already, because the path effect is parented to
        // it.
        setPreMarchPath();

        GameObject obj = Res.Singleton.InstantiateModel("regionmap");
        um_regionMap = obj.transform;
        um_regionMap.SetParent(RootObject.transform);
        um_regionMap.localPosition = Vector3.zero;
        um_regionMap.localScale = Vector3.one;

        um_terrainMap = obj.FindGameObject("terrainMap").transform;
        // The map camera found in the instantiated model must be set before the 3D UI canvas below
        // uses it as its world camera.
        mapCamera = obj.FindGameObject("MapCamera").GetComponent<Camera>();
        SingletonEx<CommonCtr>.Singleton.SetMapCamera(mapCamera);

        ui_MapUI3D.GetComponent<Canvas>().worldCamera = mapCamera;
        ui_MapUI3D.GetComponent<Canvas>().sortingLayerName = Const.UI3D;

        uf_groundLayer = obj.FindGameObject("groundLayer").transform;
        uf_groundLayer.transform.position = Vector3.zero;
        uf_tile3D = obj.FindGameObject("tile3D").transform;
        // CenterObj is looked up under the ground layer, so uf_groundLayer has to be assigned
        // first.
        uf_CenterObj = uf_groundLayer.FindChild("CenterObj");

        uf_tempMapCamera = um_regionMap.FindChild("tempMapCamera");


        swithEnviromentLight(EnvironmentLightType.RegionMap);

        mainUI = new MainInterfaceView();
        mainUI.DoStart(ui_MainInterfaceView.gameObject);

        tileGround = new MapTileGroundComp();
        tileGround.DoStart(um_terrainMap.gameObject);

        mapScroll = ui_RegionMapMono.gameObject.AddComponent<RegionMapScrollMono>();
        mapScroll.MyStart(this);
        SingletonEx<MainInterfaceCtr>.Singleton.showSmallMap();

        // Runs last because the tile menu is parented under ui_menuLayer and comes after the other
        // components are set up.
        initComponent();


    }

    /// <summary>
    /// Works in priority order: an open guide quits at once, then an open map build panel is
    /// closed, then an open troop info panel is hidden, and only when none of these apply does the
    /// game quit.
    /// </summary>
    public override void Back()
    {

        base.Back();
        if (SingletonEx<GuideCtr>.Singleton.isGuideOpen)
        {
            SingletonTemplate<WindowMgr>.Singleton.QuitGame();
            return;
        }


        if (mainUI != null)
        {
            // Each branch needs the component, its panel and an active panel; if any is missing
            // the check falls through to the next case.
            if (mainUI.mapBuild != null && mainUI.ui_PanelMapBuild != null && mainUI.ui_PanelMapBuild.gameObject.activeSelf)
            {
                mainUI.mapBuild.onClose();
                return;
            }
            else if (mainUI.troopInfoGroup != null && mainUI.ui_PanelTroopInfo != null && mainUI.ui_PanelTroopInfo.gameObject.activeSelf)
            {
                mainUI.troopInfoGroup.hideTroopInfo();
                return;
            }
        }

        SingletonTemplate<WindowMgr>.Singleton.QuitGame();

    }

    public void isdisplayMainView(bool isDisplay)
    {
        ui_MainInterfaceView.gameObject.SetActive(isDisplay);
    }

    /// <summary>
    /// Only RegionMap and FightScene change RenderSettings; any other value leaves the ambient
    /// light and reflection mode as they were.
    /// </summary>
    public void swithEnviromentLight(EnvironmentLightType type = EnvironmentLightType.RegionMap)
    {
        switch (type)
        {
            case EnvironmentLightType.RegionMap:
                RenderSettings.ambientLight = new Color(0.892f, 0.906f, 0.948f, 0f);
                RenderSettings.defaultReflectionMode = UnityEngine.Rendering.DefaultReflectionMode.Custom;
                break;
            case EnvironmentLightType.FightScene:
                RenderSettings.ambientLight = new Color(1f, 1f, 1f, 0f);
                RenderSettings.defaultReflectionMode = UnityEngine.Rendering.DefaultReflectionMode.Custom;
                break;
            default:
                break;
        }

    }

    /// <summary>
    /// Reads the backing fields rather than the properties, so effects that were never created stay
    /// uncreated; the ones that exist are reparented to the root, set back to their height and
    /// hidden.
    /// </summary>
    public void resetTroopSelect()
    {
        if (mTroopSelectedOwn != null)
        {
            mTroopSelectedOwn.transform.SetParent(RootObject.transform);
            mTroopSelectedOwn.transform.setLocalY(0.1f);

            mTroopSelectedOwn.gameObject.SetActive(false);
        }

        if (mTroopSelectedUnion)
        {
            mTroopSelectedUnion.transform.SetParent(RootObject.transform);
            mTroopSelectedUnion.transform.setLocalY(0.1f);

            mTroopSelectedUnion.gameObject.SetActive(false);
        }

        if (mTroopSelectedOther)
        {
            mTroopSelectedOther.transform.SetParent(RootObject.transform);
            mTroopSelectedOther.transform.setLocalY(0.1f);

            mTroopSelectedOther.gameObject.SetActive(false);
        }
    }

    /// <summary>
    /// Returns null for invalid or unknown belongings; the other cases create the effect on first
    /// call and return the same instance afterwards.
    /// </summary>
    public GameObject getTroopSelect(EnumEvtBelong belong = EnumEvtBelong.own)
    {
        GameObject gameObj = null;
        switch (belong)
        {
            case EnumEvtBelong.invalid:
                break;
            case EnumEvtBelong.own:
                gameObj = ue_TroopSelectedOwn;
                break;
            case EnumEvtBelong.union:
                gameObj = ue_TroopSelectedUnion;
                break;
            case EnumEvtBelong.other:
                gameObj = ue_TroopSelectedOther;
                break;
            default:
                break;
        }

        return gameObj;
    }

    /// <summary>
    /// Creates the preview march line once, hidden, with a LineRenderHelp attached so
    /// SetPreMarchPathWithPos can recolor it and pass it new points.
    /// </summary>
    void setPreMarchPath()
    {
        GameObject obj2 = Res.Singleton.InstantiateCEffect("general_xunlu_01");
        obj2.name = "preMarchPath";
        obj2.transform.parent = ui_marchPathLayer;
        uf_preMarchPath = obj2.gameObject.FindScriptInChild<LineRenderer>();
        uf_preMarchPath.gameObject.getOrAddComponent<LineRenderHelp>().DoStart(uf_preMarchPath);
        uf_preMarchPath.gameObject.SetActive(false);
        uf_preMarchPath.transform.localScale = Vector3.one;
     
    }

    #region 地图菜单
    public MapTileMenu tileMenu;
    #endregion
    #region 地图图块上的貔貅

    public MapTileGroundComp tileGround;
    #endregion

    public void initComponent()
    {
        tileMenu = new MapTileMenu();
        tileMenu.DoStart(ui_menuLayer.gameObject);
    }

    void LanguageLocalization()
    {

    }

    void AddComponents()
    {

    }

    public Transform um_regionMap;
    public Transform um_terrainMap;


    public override void AddListener()
    {
        base.AddListener();

    }


    /// <summary>
    /// The inputs' x and y become world x and z at ground height, so a start of (3, 5) and an end
    /// of (8, 1) draw a line from (3, 0, 5) to (8, 0, 1), coloured as the player's own path.
    /// </summary>
    public void SetPreMarchPathWithPos(Vector3 _Startpos, Vector3 _Endpos)
    {
        uf_preMarchPath.gameObject.SetActive(true);
        Vector3[] arr = new[] {
            new Vector3 (_Startpos.x,0,_Startpos.y),
            new Vector3(_Endpos.x,0,_Endpos.y)
        };
        float Targetangle_Point = ToolsEx.angle_360(new Vector2(1, 0), (_Endpos - _Startpos).normalized);
        float dis = ToolsEx.getMarchDistance(_Startpos, _Endpos);
        dis = Mathf.Min(dis, 2660);
        LineRenderHelp pathLineRender = uf_preMarchPath.GetComponent<LineRenderHelp>();
        pathLineRender.setPathColorWithBelong(MarchPathBelongType.own);
        pathLineRender.updatePositions(arr.ToList(), 0.25f);
    }

    public void hidePreMarchPath()
    {
        uf_preMarchPath.gameObject.SetActive(false);
    }

    void onClickToFindPos()
    {

    }

    public override void OnEnterStackTop()
    {
    }

    #region 扫描行军事件

    private void CheckEvent()
    {
        // Returns at once when the model has no event table.
        Hashtable evnets = SingletonEx<RegionMapviewCtr>.Singleton.Model.marchevnets;
        if (evnets == null)
        {
            return;
        }

        int count = evnets.Count;
        string[] keys = new string[count];

        // Keys are copied to an array before the loop, so the controller's CheckEvent can add or
        // remove entries without breaking the enumeration; a key that is not a string makes the
        // copy throw.
        evnets.Keys.CopyTo(keys, 0);

        foreach (string key in keys)
        {
            // Each value is cast to EventModelSD, so any other type of entry throws here.
            EventModelSD eventModelSD = (EventModelSD)evnets[key];
            SingletonEx<RegionMapviewCtr>.Singleton.CheckEvent(eventModelSD);
        }
    }

    #endregion

    #region util
    /// <summary>
    /// 添加到UI层级
    /// </summary>
    /// <param name="obj"></param>
    /// <param name="layer"></param>
	public void addToLayer(GameObject obj, EnumMapLayer layer)
    {
        // Layers without a case here keep their current parent, but the scaling below still
        // applies to them.
        switch (layer)
        {
            case EnumMapLayer.groundLayer:
                obj.transform.SetParent(ui_groundLayer);
                break;
            case EnumMapLayer.infoLayer:
                obj.transform.SetParent(ui_tileInfoTagLayer);
                break;
            case EnumMapLayer.marchPathLayer:
                obj.transform.SetParent(ui_marchPathLayer);
                break;
            case EnumMapLayer.marchFlagLayer:
                obj.transform.SetParent(ui_marchFlagLayer);
                break;
            case EnumMapLayer.marchEventHandleLayer:
                obj.transform.SetParent(ui_marchEventHandleLayer);
                break;
            case EnumMapLayer.marchCountDownLayer:
                obj.transform.SetParent(ui_marchCountDownLayer);
                break;
            case EnumMapLayer.marchEventNumLayer:
                obj.transform.SetParent(ui_marchEventNumLayer);
                break;
            case EnumMapLayer.mapMenuLayer:
                obj.transform.SetParent(ui_mapMenulayer);
                break;
            default:
                break;
        }

        if (isUI3DLayer(layer))
        {
            obj.gameObject.setLayer(Const.UIMap);
            // Objects on 3D layers are scaled down a hundredfold, so an element 200 units wide on
            // a world-space canvas spans 2 map units.
            obj.transform.localScale = Vector3.one * 0.01f;
        }
        else
        {
            obj.transform.localScale = Vector3.one;
        }
    }


    /// <summary>
    /// 判断是否在地图表现为3D的层级
    /// </summary>
    /// <param name="layer"></param>
    /// <returns></returns>
    public bool isUI3DLayer(EnumMapLayer layer)
    {
        return ui3DLayers.Contains(layer);
    }


    /// <summary>
    /// 添加到3D层级
    /// </summary>
    /// <param name="obj"></param>
    /// <param name="layer"></param>
	public void addTo3DLayer(GameObject obj, Vector2 mapCoord, float height = 0, EnumMap3DLayer layer = EnumMap3DLayer.ground)
    {
        // Parents the object first and then sets its world position, mapping coord x to world x,
        // coord y to world z and height to world y; coord (12, 30) at height 0 ends up at (12, 0,
        // 30).
        addTo3DLayer(obj, layer);
        obj.transform.position = new Vector3(mapCoord.x, height, mapCoord.y);
    }

	public void addTo3DLayer(GameObject obj, EnumMap3DLayer layer = EnumMap3DLayer.ground)
	{
		// A null object is ignored, so nothing is parented.
		if (obj == null) {
			return;
		}
		switch (layer)
		{
			case EnumMap3DLayer.ground:
				obj.transform.SetParent(uf_groundLayer);
				break;
			// The sky layer does nothing, so the object keeps whatever parent it already had.
			case EnumMap3DLayer.sky:
				break;

			default:
				break;
		}
	}

	public override void OnExitStackTop()
	{
		base.OnExitStackTop();
		// Clears the model's firsttileds when this view leaves the top of the window stack.
		SingletonEx<RegionMapviewCtr>.Singleton.Model.firsttileds = null;
	}

    void Removeto(int x, int y)
    {
        // Moves the map view to the coordinate first, then asks the controller for the area map at
        // the same x and y.
        RegionMapManager.Singleton.toPositionToCoordinate(new Vector2(x, y));
        SingletonEx<RegionMapviewCtr>.Singleton.cs_getAreaMap(x, y, false);
    }
    #endregion

    public void UpdateReturnToCityButton(Vector3 curpos)
    {

    }

    public Vector2 mainCityPos
    {
        get
        {
            // Always returns the fixed coordinate (10, 10), whatever the map state.
            return new Vector2(10, 10);
        }
    }

    public void updateCurrentCenterCoord(Vector2 centerCoord)
    {
    }

    public override void OnDestroy()
    {
        base.OnDestroy();
        // The main interface is destroyed only if it exists; the references are then cleared so
        // later calls find null instead of a destroyed interface.
        if (this.mainUI != null)
        {
            this.mainUI.destroy();

        }
        this.mainUI = null;

        this.tileMenu = null;

        this.curTile = null;
    }

}
