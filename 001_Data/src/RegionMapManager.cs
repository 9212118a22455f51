/*
 * Keeps a scrolling tile window over a large coordinate map, made of two interleaved grids of
 * linked MapNode objects: an even grid and an odd grid, each with its own head and tail. init
 * builds the grids, shifts their coordinates so they center on the start coordinate, and creates
 * one MapTile per node. When the center object moves, onScrolling turns the change in the rounded
 * center coordinate into column and row shifts. Those shifts move whole edge columns or rows of
 * nodes to the far side instead of rebuilding tiles. The rest of the class handles camera moves
 * and follow targets, pooled UI components, coordinate conversion, tile lookup by coordinate, and
 * lookups into the terrain id data.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using DG.Tweening;
using Data.Beans;
using Message;
using UnityEngine;
using UnityEngine.Events;

public delegate void DragTileHandle(MapTile item);

/// <summary>
/// Lazily created shared instance, reached through Singleton. The constructor also replaces the
/// three static pool stacks, so building another instance would discard whatever those stacks
/// currently hold.
/// </summary>
public class RegionMapManager{
	public Animator mapuianimator;
	public GameObject 				infoTilePrefab;		//地点信息模板
	public GameObject 				mapTilePrefab;		//地图模板
	public GameObject 				mapMaskPrefab;		//遮罩模板
	public GameObject 				smallMapPrefa;		//小地图模板
	public GameObject				marchpathPrefab;	//行军路线模板
    public GameObject				mapMarkPrefab;	    //地图标记模板
	public Transform 				smallMap;			//小地图实例
	/// <summary>
	/// scrollView的地图层的尺寸
	/// </summary>
	public Vector2 smallMapSize;
	/// <summary>
	/// Full map size in content units, set by the MapLayer setter as coordinate count times tile
	/// size. For example, 100 by 100 coordinates with 256 by 128 tiles gives 25600 by 12800.
	/// </summary>
	public Vector2 mapContentSize;
	/// <summary>
	/// init replaces this with half a tile width on x and zero elsewhere.
	/// </summary>
	public Vector3 offsetVec = Vector3.zero;
	/// <summary>
	/// One-shot callback. onScrolling runs it and clears it only when the rounded center coordinate
	/// actually changes; otherwise it stays pending until a later scroll changes the coordinate.
	/// </summary>
	public UnityAction	endScrollHandler;
	private bool isOnClick = false;
	public bool IsOnClick
	{
		set{isOnClick = value;}
		get{return isOnClick;}
	}
	private Transform centerObj;
	public Transform CenterObj
	{
		get{return centerObj;}
	}
	/// <summary>
	/// Setting the center first cancels any march item being followed, through cleanFollowObj, and
	/// only then moves the center object. The getter's x and z give the 2D view position.
	/// </summary>
	public Vector3 CenterPos
	{
		set
		{
			Debug.LogError ("center localPosition:" + value);
			cleanFollowObj ();
			centerObj.localPosition = value;
		}
		get{ return centerObj.localPosition;}
	}
	public Vector2 CenterPos2D
	{
		get
		{
			return WorldToViewPos (CenterPos);
		}
	}

	/// <summary>
	/// The center's view position rounded to whole coordinates. For example, a center at (12.4,
	/// 7.6) gives (12, 8).
	/// </summary>
	public Vector2 RunTimeCenterCoord
	{
		get{ return ViewPosToCoord (CenterPos2D);}
	}

	public Vector2 scrollSize;
	public Transform srollView;
    public RegionMapScrollMono mapScroll;
    public Camera mapCamera;
    public Transform mapCameraTrans;

    public MarchPathItem curMarchPathItem;
	/// <summary>
	/// 记录centerCoord
	/// </summary>
	protected static RegionMapManager mapManager = null;
	/// <summary>
	/// Starts at (-10,-10), so the first real center assigned through RecordCenterCoord counts as a
	/// change and fires the change handlers.
	/// </summary>
	public Vector2 recordCenterCoord = new Vector2(-10,-10);

    //记录当前摄像机的高度

    public float CurMapCameraH;
    public float CurMapCameraRoX;

    /// <summary>
    /// Assigning an equal value does nothing. A new value updates the location display through
    /// CenterCoordChangeHandle and refreshes the tile ground through the view controller.
    /// </summary>
    public Vector2 RecordCenterCoord{
		set{ 
			if (!recordCenterCoord.Equals (value)) {
				recordCenterCoord = value;
				CenterCoordChangeHandle ();
                SingletonEx<RegionMapviewCtr>.Singleton.updateTileGround();
			}
		}
		get{ return recordCenterCoord;}
	}

    /// <summary>
    /// Last war-declaration state seen for each union id, used by refreshViewByDeclareWarEnd to
    /// request a refresh only when a union's state is new or has changed.
    /// </summary>
    public Dictionary<long, bool> declareUnionIds = new Dictionary<long, bool>();
    /// <summary>
    /// Fixed at 1; none of the shown code changes the scale.
    /// </summary>
    public float CurScale
	{
		get{ return 1.0f;}
	}
    /// <summary>
    /// Creates the instance on first access with no locking, so it relies on being reached from a
    /// single thread.
    /// </summary>
    public static RegionMapManager Singleton
    {  
        get
        {
            if (mapManager == null)
            {
                mapManager = new RegionMapManager ();
            }
            return mapManager;  
        }  
    }

    /// <summary>
    /// Extra nodes for fixed view points. They are not linked into either grid, are not moved by
    /// scrolling and are not searched by getTile.
    /// </summary>
    public List<MapNode> viewNodeList = new List<MapNode>();//需要固定显示的node列表
    /// <summary>
    /// Holds every node of both grids, 2 × linkWidth × linkHeight in all. After each scroll it is
    /// kept sorted by x ascending and then y descending.
    /// </summary>
    public List<MapNode> mapNodeList = new List<MapNode>();
    public bool isInfoTagShowing = true;

    /// <summary>
    /// Maps a city type id to a model name. Ids 120000 and 120001 share one model, and each id in
    /// the 130000 block reuses the model of the matching 120000 id.
    /// </summary>
    public Map<int, string> cityModels;//城市类型对应模型

    public void InitCityModels()
    {
        cityModels = new Map<int, string>();
        cityModels.add(120000, "city_120001");
        cityModels.add(120001, "city_120001");
        cityModels.add(120002, "city_120002");
        cityModels.add(120003, "city_120003");
        cityModels.add(120004, "city_120004");
        cityModels.add(120005, "city_120005");
        cityModels.add(120006, "city_120006");
        cityModels.add(120007, "city_120007");
        cityModels.add(120008, "city_120008");
        cityModels.add(120009, "city_120009");

        cityModels.add(130000, "city_120001");
        cityModels.add(130001, "city_120001");
        cityModels.add(130002, "city_120002");
        cityModels.add(130003, "city_120003");
        cityModels.add(130004, "city_120004");
        cityModels.add(130005, "city_120005");
        cityModels.add(130006, "city_120006");
        cityModels.add(130007, "city_120007");
        cityModels.add(130008, "city_120008");
        cityModels.add(130009, "city_120009");

    }

    //地块提示池
    protected static Stack<MapTileInfoTag> tileInfoTags;
    //遮罩池
	protected static Stack<MapTileEvtComp> tileEvtComps;
    //地块对象池子管理
	public GameObjectPool tileGameobjPool = new GameObjectPool();
    //地图  联盟标记池子
	protected static Stack<MapandUnionMarkCom> mapandUnionMarkComs;
    //地图层级
    public List<Transform> mapLayers = new List<Transform>();
    /// <summary>
    /// groundLayer and infoLayer are picked out by exact child name in the MapLayer setter; they
    /// stay unchanged if no child has that name.
    /// </summary>
    public Transform groundLayer;
    public Transform infoLayer;
	protected Transform mapLayer;
    //构建地图配置
    public MapConfigData mapConfig;
	//配置数据
    protected int[] mapTerrainData = null;
    /// <summary>
    /// Pixel size of one tile. Written through MapTileSize, which never lets either side be zero.
    /// </summary>
    public Vector2 mapTileSize = new Vector2();
	public Vector2 mapCoordSize;

	/// <summary>
	/// Half of MapTileSize on each axis. For example, 256 by 128 tiles give 128 by 64.
	/// </summary>
	public Vector2 tileUnitSize = new Vector2();//半个图块大小
	/// <summary>
	/// Number of nodes per row in each grid, walked through right links.
	/// </summary>
	public int linkWidth;//以高度作为行数
	/// <summary>
	/// Number of rows in each grid, walked through down links.
	/// </summary>
	public int linkHeight;//以宽度作为列数

	/// <summary>
	/// A zero on either axis is replaced by 256 by 128 and an error is logged, so later divisions
	/// and size products never see a zero tile size.
	/// </summary>
	public Vector2 MapTileSize
	{
		set
		{
			if (value.x == 0 || value.y == 0)
			{
				mapTileSize = new Vector2(256, 128);
				Debug.LogError("fetal error: the x,y can not zero");
			}else
			{
				mapTileSize = value;
			}

		}
		get
		{
			return mapTileSize;
		}
	}

    /// <summary>
    /// Copied from mapConfig.unusableTileIds during init.
    /// </summary>
    public List<int> UnuseableList;

    /// <summary>
    /// Head is the top-left node of the even grid and tail is its bottom-right node. Scrolling
    /// moves both as edge columns and rows are recycled.
    /// </summary>
    public MapNode evenHead;
    public MapNode evenTail;

    /// <summary>
    /// Same as the even pair, for the grid whose nodes sit one x step beside the even nodes.
    /// </summary>
    public MapNode oddHead;
    public MapNode oddTail;

    /// <summary>
    /// Assigning the layer needs mapConfig to be set already, because mapContentSize is read from
    /// it. The setter also records the scroll size from the RectTransform and rebuilds mapLayers
    /// from children whose names contain "Layer".
    /// </summary>
    public Transform MapLayer
	{
		set
		{
			mapLayer = value;
			srollView = mapLayer;
			scrollSize = srollView.GetComponent<RectTransform>().sizeDelta;

		    var layer = value;
            //1.查找显示层级地图根节点
            mapContentSize = new Vector2(mapConfig.MapCoordSize.x*mapConfig.MapTileSize.x*1f, mapConfig.MapCoordSize.y*mapConfig.MapTileSize.y*1f);
            mapLayer.localPosition = new Vector2(0, 0);

            //2.查询地图的层级，用于按照优先级显示
            mapLayers.Clear();
		    for (int i = 0; i < layer.childCount; i++)
		    {
                Transform child = layer.GetChild(i);
                // Each matching child is reset to the origin and kept in child order, so mapLayers
                // lists layers in the same order as the hierarchy.
                if (child.name.Contains("Layer"))
                {
                    child.transform.localPosition = Vector2.zero;
                    mapLayers.Add(child);
                    switch (child.name)
                    {
                        case "groundLayer": groundLayer = child;
                            break;
                        case "infoLayer":
                            infoLayer = child;
                            break;
                    }
                }
            }
		}
		get
		{
			return mapLayer;
		}
	}

	public int[] MapTerrainData
	{
		set
		{
			mapTerrainData = value;
		}
		get
		{
			return mapTerrainData;
		}
	}

    /// <summary>
    /// Null assignments are ignored, so once a head or tail is set it can never become null again.
    /// If a shift hands over a null neighbor, the old node is kept.
    /// </summary>
    public MapNode EvenHead
    {
        get
        {
            return evenHead;
        }
        set
        {
            if (value != null)
            {
                evenHead = value;
            }
        }
    }
    public MapNode EvenTail
    {
        get
        {
            return evenTail;
        }
        set
        {
            if (value != null)
            {
                evenTail = value;
            }
        }
    }

    public MapNode OddHead
    {
        get
        {
            return oddHead;
        }
        set
        {
            if (value != null)
            {
                oddHead = value;
            }
        }
    }
    public MapNode OddTail
    {
        get
        {
            return oddTail;
        }
        set
        {
            if (value != null)
            {
                oddTail = value;
            }
        }
    }

    /// <summary>
    /// Creates fresh pools and fills cityModels. Both happen for every instance, because the pools
    /// are static but are set up here in the constructor.
    /// </summary>
    public RegionMapManager()
    {
        tileInfoTags = new Stack<MapTileInfoTag>();
        tileEvtComps = new Stack<MapTileEvtComp>();
        mapandUnionMarkComs = new Stack<MapandUnionMarkCom>();
        // Limits pooled objects under that key to 30 in the game object pool.
        tileGameobjPool.setGameobjectMaxCount("obs_110100", 30);
        InitCityModels();
    }

    /// <summary>
    /// Reuses a pooled component when one is available and builds a new one only when the stack is
    /// empty. The caller owns the item until it hands it back through pushTileEvtComp.
    /// </summary>
    public MapTileEvtComp popTileEvtComp()
    {
        MapTileEvtComp item = null;

        if (tileEvtComps.Count <= 0)
        {
            item = createTileMarchEvent();
        }
        else
        {
            item = tileEvtComps.Pop();
        }
        return item;
    }

    /// <summary>
    /// Resets the item before deciding its fate. Once 50 are already pooled, the item's GameObject
    /// is destroyed immediately instead of being stored, so the pool never grows past 50.
    /// </summary>
    public void pushTileEvtComp(MapTileEvtComp item)
    {
        item.reset();
        if (tileEvtComps.Count >= 50)
        {
            GameObject.DestroyImmediate(item.gameObject);
        }
        else
        {
            tileEvtComps.Push(item);
        }
    }

    public MapTileInfoTag popTileInfoTag()
    {
        MapTileInfoTag item = null;

        if (tileInfoTags.Count <= 0)
        {
            item = createMapTileInfoTag();
        }
        else
        {
            item = tileInfoTags.Pop();
        }
        return item;
    }
    /// <summary>
    /// Same pattern as pushTileEvtComp: reset the item, then keep at most 50 and destroy the rest.
    /// </summary>
    public void pushTileInfoTag(MapTileInfoTag item)
    {
        item.reset();
        if (tileInfoTags.Count >= 50)
        {
            GameObject.DestroyImmediate(item.gameObject);
        }
        else
        {
            tileInfoTags.Push(item);
        }
        
    }

    public MapandUnionMarkCom popMapandUnionMarkCom()
    {
        MapandUnionMarkCom item = null;

        if (mapandUnionMarkComs.Count <= 0)
        {
            item = createMapandUnionMarkCom();
        }
        else
        {
            item = mapandUnionMarkComs.Pop();
        }
        return item;
    }
    /// <summary>
    /// Map and union marks use a smaller limit: at most 20 are kept, and any extra is destroyed.
    /// </summary>
    public void pushMapandUnionMarkCom(MapandUnionMarkCom item)
    {
        item.reset();
        if (mapandUnionMarkComs.Count >= 20)
        {
            GameObject.DestroyImmediate(item.gameObject);
        }
        else
        {
            mapandUnionMarkComs.Push(item);
        }
    }

    private MapTileInfoTag createMapTileInfoTag()
    {
        var obj = GameObject.Instantiate(infoTilePrefab) as GameObject;
        var com = new MapTileInfoTag();
        com.DoStart(obj);
        return com;
    }

    /// <summary>
    /// Unlike the other factories, this one clones a template that lives in the view and parents
    /// the clone under the view's march info container.
    /// </summary>
    public MapTileEvtComp createTileMarchEvent()
    {
        var instanceObj = GameObject.Instantiate(SingletonEx<RegionMapviewCtr>.Singleton.view.ui_marchEvtTile.gameObject) as GameObject;
        instanceObj.transform.SetParent(SingletonEx<RegionMapviewCtr>.Singleton.view.ui_MarchInfo);
        MapTileEvtComp comp = new MapTileEvtComp();
        comp.DoStart(instanceObj);
        return comp;
    }

    private MapandUnionMarkCom createMapandUnionMarkCom()
    {
        var obj = GameObject.Instantiate(mapMarkPrefab) as GameObject;
        var com = new MapandUnionMarkCom();
        com.DoStart(obj);
        return com;
    }


    /// <summary>
    /// Public entry point. It builds a MapConfigData from fixed values (10 by 9 and padding of 10)
    /// when the view, its root and its scroll are present, stores the camera and center object,
    /// places the camera at (x, 0, y), and then runs the private init. If the view is missing, the
    /// local mapConfig stays null and the private init returns after logging.
    /// </summary>
    public void init(int starId, int x, int y, Camera _currentCam)
    {
                //设定参数
        Vector2 size = new Vector2(Screen.width, Screen.height);
        int horizontalNum = 10;
        int verticalNum = 9;
        Vector4 paddingSize = new Vector4(10, 10, 10, 10);
        
        MapConfigData mapConfig = null;

        RegionMapview mapView = SingletonEx<RegionMapviewCtr>.Singleton.view;
        Vector2 startViewPos = new Vector2(x, y);
        if (mapView != null && mapView.RootObject != null && mapView.mapScroll != null)
	    {
	        mapConfig = new MapConfigData();
            mapConfig.init(horizontalNum, verticalNum, paddingSize, mapView.mapScroll.transform, _currentCam, starId);
            mapCamera = _currentCam;
	        centerObj = mapView.uf_CenterObj;
	        mapScroll = mapView.mapScroll;
            // Records the center object's world height and the camera's x rotation. The rotation
            // is read through Singleton, which is this object whenever init is called on the
            // shared instance.
            CurMapCameraH = centerObj.transform.position.y;
            CurMapCameraRoX = Singleton.mapCamera.transform.eulerAngles.x;
            mapCameraTrans = _currentCam.GetComponent<Transform>();
	    }
        InitMapCameraPosition(startViewPos);
        init(mapConfig, x, y);
	}

    private void InitMapCameraPosition(Vector2 startPos)
    {
        updateCameraPos(new Vector3(startPos.x, 0, startPos.y));
    }

    /// <summary>
    /// 初始化地图 决定  生成几个地块，初始化每个地块的中心点位置
    /// </summary>
    private void init(MapConfigData mapConfig,int x,int y)
	{
		//1.map prefab
        RegionMapview mapView = SingletonEx<RegionMapviewCtr>.Singleton.view;
        // The view's templates are needed for the pools and tiles; without a view nothing else is
        // set up.
        if (mapView != null && mapView.RootObject != null)
		{
		    infoTilePrefab = mapView.ui_infoTile.gameObject;
		    mapTilePrefab = mapView.ui_MapTile.gameObject;
		    	smallMapPrefa = mapView.ui_SmallMap.gameObject;
            mapMarkPrefab = mapView.ui_mapMark.gameObject;
		}else
		{
			Debug.LogError("error:mapView is null");
			return;
		}

        // The field must be set before MapLayer is assigned on the next line, because that setter
        // reads mapConfig.MapCoordSize.
        this.mapConfig = mapConfig;
        //地图层级控制
        MapLayer = mapConfig.MapLayer;
        MapTerrainData = mapConfig.MapTerrainData;
		mapCoordSize = mapConfig.MapCoordSize;
		MapTileSize = mapConfig.mapTileSize;
		// tileUnitSize is taken from the value after MapTileSize's zero check, so it is never
		// zero.
		tileUnitSize = new Vector2(MapTileSize.x * 0.5f, MapTileSize.y * 0.5f);
		offsetVec = new Vector3(tileUnitSize.x,0,0);

		//terrain
		linkWidth = mapConfig.linkWidth;
		linkHeight = mapConfig.linkHeight;
		UnuseableList = mapConfig.unusableTileIds;

        // Builds both grids with coordinates relative to the origin; initTerrainsInCoordRect later
        // shifts them into place.
        setupTileOrthogonalListWithSize(mapConfig.linkWidth, mapConfig.linkHeight);
	    Vector2 coordinate = new Vector2 (x, y);
		// Sets the recorded center before any scrolling. Because of this, the forced move below
		// finds the rounded center already equal to the recorded one and does not shift the grids.
		RecordCenterCoord	= new Vector2(x,y);
		// With linkWidth 10 and linkHeight 9, a start at (50,50) gives a rect origin of (49,41).
		// See scrollViewCoordRectWithCenterCoordinate.
		Rect rect = scrollViewCoordRectWithCenterCoordinate(coordinate);
        initTerrainsInCoordRect(rect);
		// Leaves the data request queued in endScrollHandler when the center actually moves; the
		// explicit request below fetches data for the start area within a range of 20.
		toPositionToCoordinateForce(coordinate, null);
        SingletonEx<RegionMapviewCtr>.Singleton.RequestMapData (RecordCenterCoord, 20);
    }

    /// <summary>
	/// 主要是横向移动，每横向移动一次改变一行数据 行的起始位置坐标将在最后一行 的后一排
	/// </summary>
	private void setupTileOrthogonalListWithSize(int width, int height)
	{
		// Builds row i and column j of each grid. Every node is linked to the node above it in the
		// previous row and to its left neighbor. The last node in a row gets no right neighbor,
		// because leftNode is reset at the end of each row. The even grid is built first, then the
		// odd grid, and tiles are created only after both grids exist.
		linkWidth = width;linkHeight = height;
        MapNode tmpNode = null;
        MapNode topNode = null;
        MapNode leftNode = null;
        for (int i = 0; i < linkHeight; i++)
        {
            for (int j = 0; j < linkWidth; j++)
            {
                // Walks j steps right and then i-1 steps down from the head to reach the node in
                // the same column of the previous row. In row 0 the walk ends on a node not yet
                // linked, so topNode is null and the node gets no up link.
                topNode = evenHead;//用于存储上 临节点
                for (int x = 0; x < j; x++)
                {
                    topNode = topNode.right;//获取右边的临节点
                }
                for (int y = 0; y < i - 1; y++)
                {
                    topNode = topNode.down;//获取下边的临节点
                }
                // An even node at row i and column j sits at (j-i, j+i). One column to the right
                // adds (1,1) and one row down adds (-1,1). For example, row 1 and column 2 gives
                // (1,3).
                tmpNode = CreateMapNode(j - i, j + i);//确定每个格子的坐标
                mapNodeList.Add(tmpNode);

                if (j == 0 && i == 0)
                {
                    EvenHead = tmpNode;
                }

                //设置上左右关联
                tmpNode.up = topNode;
                if (tmpNode != null && topNode != null)
                {
                    topNode.down = tmpNode;
                }

                tmpNode.left = leftNode;
                if (leftNode != null)
                {
                    leftNode.right = tmpNode;
                }

                //在当前行将最后一个节点设置为null，下一行头节点会连上
                if (j == linkWidth - 1)
                {
                    leftNode = null;
                }
                else
                {
                    leftNode = tmpNode;
                }

            }
        }

        // The last node created is the bottom-right node, which becomes the tail.
        EvenTail = tmpNode;

        //创建奇数坐标地块
        tmpNode = null;
        for (int i = 0; i < linkHeight; i++)
        {
            for (int j = 0; j < linkWidth; j++)
            {
                topNode = oddHead;//用于存储上 临节点
                for (int x = 0; x < j; x++)
                {
                    topNode = topNode.right;//获取右边的临节点
                }
                for (int y = 0; y < i - 1; y++)
                {
                    topNode = topNode.down;//获取下边的临节点
                }
                // Odd nodes use the same layout moved by one on x, so row 0 and column 0 is (1,0)
                // and the two grids fill each other's gaps.
                tmpNode = CreateMapNode(j - i + 1, j + i);//确定每个格子的坐标
                mapNodeList.Add(tmpNode);
                if (j == 0 && i == 0)
                {
                    OddHead = tmpNode;
                }

                //设置上左右关联
                tmpNode.up = topNode;
                if (topNode != null)
                {
                    topNode.down = tmpNode;
                }

                tmpNode.left = leftNode;
                if (leftNode != null)
                {
                    leftNode.right = tmpNode;
                }

                //在当前行将最后一个节点设置为null，下一行头节点会连上
                if (j == linkWidth - 1)
                {
                    leftNode = null;
                }
                else
                {
                    leftNode = tmpNode;
                }
            }
        }
        OddTail = tmpNode;
        // Every grid node gets its tile here, after sorting. Instantiation order therefore follows
        // the x-ascending, y-descending order.
        OrderCreateMapNode();
        // Each fixed view point gets its own unlinked node and tile, marked isFixedView and placed
        // at the point's position.
        if (SingletonEx<RegionMapviewCtr>.Singleton.Model.viewPoint != null)
        {
            foreach (var item in SingletonEx<RegionMapviewCtr>.Singleton.Model.viewPoint)
            {
                var itemNode = CreateMapNode();
                var tileObj = GameObject.Instantiate(mapTilePrefab);
                var tileComp = tileObj.getOrAddComponent<MapTile>();
                tileComp.DoStart(tileObj);
                itemNode.tile = tileComp;
                itemNode.tile.node = itemNode;
                itemNode.Coord = new Vector2(item.position.x, item.position.y);
                itemNode.tile.isFixedView = true;
                itemNode.tile.updateCoordForView(itemNode.Coord);
                viewNodeList.Add(itemNode);
            }
        }
	}

	/// <summary>
	/// 创建地图格子
	/// </summary>
	private MapNode CreateMapNode(int x,int y)
	{
		// Only sets the coordinate; links and tile are set by the caller.
		MapNode node = new MapNode();
        node.Coord = new Vector2(x,y);
		return node;
	}

	//按照x轴，y轴排序MapNodeList的节点
	void OrderCreateMapNode()
	{
        // Sorting by x ascending and then by y descending fixes the creation order of the tiles.
        // UpdateExByScroll uses the same ordering for sibling order.
        mapNodeList = mapNodeList.OrderBy(item => item.Coord.x).ThenByDescending(item => item.Coord.y).ToList();


        // Reads the template through Singleton, so the template stored on the shared instance is
        // used.
        var mapTilePrefab = Singleton.mapTilePrefab;
        foreach (var node in mapNodeList)
        {
            var obj = GameObject.Instantiate(mapTilePrefab);
            var comp = obj.getOrAddComponent<MapTile>();
            comp.DoStart(obj);
            node.tile = comp;
            node.tile.node = node;

        }
    }

    //创建一个地块
    private static MapNode CreateMapNode()
    {
        MapNode node = new MapNode();
        return node;
    }

    /// <summary>
    /// 初始化 矩形范围的地形 根据索引 索引从左上角00开始
    /// </summary>
    private void initTerrainsInCoordRect(Rect rect)
	{
		// Shifts every node of both grids by the rect origin. It then calls UpdateEx on each tile
		// row by row, alternating between the two grids. The outer loops walk columns through
		// right links and the inner loops walk rows through down links, so together they touch
		// every node once.
		float x = rect.x;//x轴向量
		float y = rect.y;
		//矩形长宽
		float width = linkWidth;
		float height = linkHeight;
		int[] terrainData = Singleton.MapTerrainData;
		// With no terrain data, the nodes keep their origin-relative coordinates and no tile is
		// updated.
		if (terrainData == null)
		{
			return;
		}

        MapNode tmpNode = evenHead;
		for (int i = 0; i < width; i++)
		{
			MapNode node = tmpNode;
			for (int j = 0; j < height; j++)
            {
                Vector2 coord = node.Coord;
                node.Coord = new Vector2(x + coord.x, y + coord.y);
				node = node.down;
			}
            tmpNode = tmpNode.right;
		}

        tmpNode = oddHead;
		for (int k = 0; k < width; k++)
		{
			MapNode node = tmpNode;
			for (int j = 0; j < height; j++)
            {
                Vector2 coord = node.Coord;
                node.Coord = new Vector2(x + coord.x, y + coord.y);
                node = node.down;
			}
			tmpNode = tmpNode.right;
		}
		//linkNode从左上角开始找坐标索引
        Vector2 evenHeadVec2 = EvenHead.Coord;
        Vector2 oddHeadVec2 = OddHead.Coord;

        MapNode tmpSHead;
        MapNode tmpBHead;
		// The grid whose head has the smaller y has its rows drawn first. The loop below then
		// interleaves one row from each grid, from the top down.
		if (evenHeadVec2.y < oddHeadVec2.y)
		{
            tmpSHead = evenHead;
            tmpBHead = oddHead;
        }
        else
        {
            tmpSHead = oddHead;
            tmpBHead = evenHead;
        }
        for (int j = 0; j < height; j++)
        {
            MapNode node = tmpSHead;
            for (int i = 0; i < width; i++)
            {
                Vector2 vec = node.Coord;
                node.tile.UpdateEx(vec);
                node = node.right;
            }
            tmpSHead = tmpSHead.down;

            node = tmpBHead;
            for (int i = 0; i < width; i++)
            {
                Vector2 vec = node.Coord;
                node.tile.UpdateEx(vec);
                node = node.right;
            }
            tmpBHead = tmpBHead.down;
        }
	}

    #region scroll

    /// <summary>
    /// 更新地图上 ，下，左，右滚动的坐标信息
    /// </summary>
    /// <param name="offset"></param>
    void UpdateExByScroll(Vector2 offset)
    {
        // A coordinate offset is converted into grid steps: a column step changes the coordinate
        // by (1,1) and a row step by (-1,1). An offset of (1,0) gives offsetX 1 and offsetY -1,
        // which is one column shift followed by one row shift, each applied to one of the two
        // grids.
        int offsetX = (int)(offset.x + offset.y);
        int offsetY = (int)(offset.y - offset.x);
        if (offsetX >= int.MaxValue || offsetX <= int.MinValue)
        {
            Debug.LogError("offsetX:" + offsetX);
            SingletonEx<CommonCtr>.Singleton.ShowThirdView("fetal error must offsetX:.", "" + offsetX);
        }
        if (offsetY >= int.MaxValue || offsetY <= int.MinValue)
        {
            Debug.LogError("offsetY:" + offsetY);
            SingletonEx<CommonCtr>.Singleton.ShowThirdView<string>("fetal error must offsetY:.", "" + offsetY);
        }
        int xAbs = Mathf.Abs(offsetX);//向量的绝对值
        int yAbs = Mathf.Abs(offsetY);
        int linkHeight = this.linkHeight;
        int linkWidth = this.linkWidth;
        // For shifts of 30 or more steps on an axis, the tile updates inside each step are
        // skipped. The loop at the end of this method updates every tile once either way.
        int maxDestroyTop = 30;

        // Each step moves one column of one grid. The grid is chosen by comparing the two heads,
        // so successive steps alternate between the even and odd grids.
        for (var i = 0; i < xAbs; i++)
        {
            if (offsetX > 0)//左移
            {
                Vector2 upAnchorUnit = evenHead.Coord;
                Vector2 anchorUnit = oddHead.Coord;

                MapNode wHead = null;//最左边的node
                MapNode wTail = null;
                MapNode wLeft = null;
                // Picks the grid whose head has the smaller x+y, meaning the one sitting further
                // left. Its left column is recycled to the right side.
                if (upAnchorUnit.x + upAnchorUnit.y < anchorUnit.x + anchorUnit.y)
                {
                    wHead = evenHead;
                    wTail = evenTail;
                    if (EvenHead != null)
                    {
                        wLeft = evenHead.right;
                    }
                }
                else//ev和od的坐标是互相反过来的，因此我们只需要把ev 转为od就行
                {
                    wHead = oddHead;
                    wTail = oddTail;
                    if (OddHead != null)
                    {
                        wLeft = oddHead.right;
                    }
                }
                // tmpTail is walked up from the tail to the top-right node. The left column, read
                // from the head downwards, is then attached row by row to the right of that
                // column.
                MapNode tmpHead = wHead, tmpTail = wTail;
                // col 移动
                for (int j = 0; j < linkHeight - 1; j++)
                {
                    tmpTail = tmpTail.up;
                }
                for (int j = 0; j < linkHeight; j++)
                {
                    // 更新Grid的Unit坐标与索引
                    Vector2 anchorUnit2 = tmpTail.Coord;
                    // Each moved node takes one column step beyond the current right edge. For
                    // example, a right edge node at (4,6) sends the recycled node to (5,7).
                    Vector2 newAnchorUnit2 = new Vector2(anchorUnit2.x + 1, anchorUnit2.y + 1);
                    tmpHead.Coord = newAnchorUnit2;
   
                    // 连接表项
                    tmpHead.right.left = null;
                    tmpTail.right = tmpHead;
                    tmpHead.left = tmpTail;
                    tmpHead.right = null;
                    if (xAbs < maxDestroyTop)
                    {
                        tmpHead.updateTileCoord();
                    }
                    tmpHead = tmpHead.down;
                    if (tmpTail != null)
                    {
                        tmpTail = tmpTail.down;
                    }

                }

                // 更新首尾的坐标
                if (upAnchorUnit.x + upAnchorUnit.y < anchorUnit.x + anchorUnit.y)
                {
                    // The old second column becomes the new head column and the moved bottom node
                    // becomes the tail. The setters keep the old node if either value is null.
                    EvenHead = wLeft;
                    if (EvenTail != null)
                    {
                        EvenTail = evenTail.right;
                    }
                }
                else
                {
                    OddHead = wLeft;
                    if (OddTail != null)
                    {
                        OddTail = oddTail.right;
                    }
                }
            }
            else if (offsetX < 0)//右移
            {
                
                Vector2 upAnchorUnit = evenHead.Coord;
                Vector2 anchorUnit = oddHead.Coord;

                MapNode wHead = null;//最左边的node
                MapNode wTail = null;
                MapNode wLeft = null;
                // For a right move, the grid with the larger head x+y is chosen, and its right
                // column is recycled to the left side.
                if (upAnchorUnit.x + upAnchorUnit.y > anchorUnit.x + anchorUnit.y)
                {
                    wHead = evenHead;
                    wTail = evenTail;
                    if (evenTail != null)
                    {
                        wLeft = evenTail.left;
                    }
                }
                else
                {
                    wHead = oddHead;
                    wTail = oddTail;
                    if (OddTail != null)
                    {
                        wLeft = oddTail.left;
                    }
                }

                MapNode tmpHead = wHead, tmpTail = wTail;
                // col 移动
                for (int j = 0; j < linkHeight - 1; j++)
                {
                    if (tmpTail != null)
                    {
                        tmpTail = tmpTail.up;
                    }
                }
                for (int j = 0; j < linkHeight; j++)
                {
                    // 更新Grid的Unit坐标与索引
                    Vector2 anchorUnit2 = tmpHead.Coord;
                    // Each recycled node goes one column step before the current head column, so a
                    // head node at (2,4) sends the node to (1,3).
                    Vector2 newAnchorUnit2 = new Vector2(anchorUnit2.x - 1, anchorUnit2.y - 1);
                    tmpTail.Coord = newAnchorUnit2;
                    // 连接表项
                    tmpTail.left.right = null;
                    tmpHead.left = tmpTail;
                    tmpTail.right = tmpHead;
                    tmpTail.left = null;
                    if (xAbs < maxDestroyTop)
                    {
                        tmpTail.updateTileCoord();
                    }
                    tmpTail = tmpTail.down;
                    tmpHead = tmpHead.down;
                }

                // 更新首尾的坐标
                if (upAnchorUnit.x + upAnchorUnit.y > anchorUnit.x + anchorUnit.y)
                {
                    // The moved top node becomes the head, and the node left of the old tail
                    // becomes the tail.
                    EvenHead = evenHead.left;
                    EvenTail = wLeft;
                }
                else
                {
                    OddHead = oddHead.left;
                    OddTail = wLeft;
                }
            }
        }
        for (var i = 0; i < yAbs; i++)
        {
            if (offsetY > 0)//下移
            {
                Vector2 upAnchorUnit = evenHead.Coord;
                Vector2 anchorUnit = oddHead.Coord;

                MapNode wHead = null;
                MapNode wTail = null;
                MapNode wUp = null;
                // For a down move, the grid with the smaller head y is chosen, and its top row is
                // recycled below its bottom row.
                if (upAnchorUnit.y < anchorUnit.y)
                {
                    wHead = evenHead;
                    wTail = evenTail;
                    wUp = evenHead.down;
                }
                else
                {
                    wHead = oddHead;
                    wTail = oddTail;
                    wUp = oddHead.down;
                }

                // tmpTail is walked left from the tail to the bottom-left node, so each top-row
                // node is paired with the bottom node of the same column.
                MapNode tmpHead = wHead, tmpTail = wTail;
                for (int j = 0; j < linkWidth - 1; j++)
                {
                    tmpTail = tmpTail.left;
                }
                for (int j = 0; j < linkWidth; j++)
                {
                    // 更新Grid的Unit坐标与索引
                    Vector2 anchorUnit2 = tmpTail.Coord;
                    // Each recycled node goes one row step below the bottom row. For example, a
                    // bottom node at (3,8) sends the node to (2,9).
                    Vector2 newAnchorUnit2 = new Vector2(anchorUnit2.x - 1, anchorUnit2.y + 1);
                    tmpHead.Coord = newAnchorUnit2;
                    // 连接表项
                    tmpHead.down.up = null;
                    tmpTail.down = tmpHead;
                    tmpHead.up = tmpTail;
                    tmpHead.down = null;
                    if (yAbs < maxDestroyTop)
                    {
                        tmpHead.updateTileCoord();
                    }
                    tmpHead = tmpHead.right;
                    tmpTail = tmpTail.right;
                }

                // 更新首尾的坐标
                if (upAnchorUnit.y < anchorUnit.y)
                {
                    // The second row becomes the head row, and the moved node under the old tail
                    // becomes the tail.
                    EvenHead = wUp;
                    EvenTail = evenTail.down;
                }
                else
                {
                    OddHead = wUp;
                    OddTail = oddTail.down;
                }
            }
            else if (offsetY < 0)//上移
            {
                Vector2 upAnchorUnit = evenHead.Coord;
                Vector2 anchorUnit = oddHead.Coord;
                MapNode wHead = null;
                MapNode wTail = null;
                MapNode wUp = null;
                // For an up move, the grid with the larger head y is chosen, and its bottom row is
                // recycled above its top row.
                if (upAnchorUnit.y > anchorUnit.y)
                {
                    wHead = evenHead;
                    wTail = evenTail;
                    wUp = evenTail.up;
                }
                else
                {
                    wHead = oddHead;
                    wTail = oddTail;
                    wUp = oddTail.up;
                }
                MapNode tmpHead = wHead, tmpTail = wTail;
                for (int j = 0; j < linkWidth - 1; j++)
                {
                    tmpTail = tmpTail.left;
                }
                for (int j = 0; j < linkWidth; j++)
                {
                    // 更新Grid的Unit坐标与索引
                    Vector2 anchorUnit2 = tmpHead.Coord;
                    // Each recycled node goes one row step above the top row, so a top node at
                    // (3,2) sends the node to (4,1).
                    Vector2 newAnchorUnit2 = new Vector2(anchorUnit2.x + 1, anchorUnit2.y - 1);
                    tmpTail.Coord = newAnchorUnit2;
                    // 连接表项
                    tmpTail.up.down = null;
                    tmpHead.up = tmpTail;
                    tmpTail.down = tmpHead;
                    tmpTail.up = null;
                    if (yAbs < maxDestroyTop)
                    {
                        tmpTail.updateTileCoord();
                    }
                    tmpTail = tmpTail.right;
                    tmpHead = tmpHead.right;
                }

                // 更新首尾的坐标
                if (upAnchorUnit.y > anchorUnit.y)
                {
                    // The moved node above the old head becomes the head, and the node above the
                    // old tail becomes the tail.
                    EvenHead = evenHead.up;
                    EvenTail = wUp;
                }
                else
                {
                    OddHead = oddHead.up;
                    OddTail = wUp;
                }
            }
        }
        Vector2 curCenterPos = CenterPos2D;
        // The list is sorted again after the shifts. Each tile's sibling index then follows the
        // x-ascending, y-descending order, and every tile is refreshed for its new coordinate.
        mapNodeList = mapNodeList.OrderBy(item => item.Coord.x).ThenByDescending(item => item.Coord.y).ToList();

        for (int i = 0; i < mapNodeList.Count; i++)
        {
            var mapNode = mapNodeList[i];
            mapNodeList[i].tile.gameObject.transform.SetSiblingIndex(i);
            mapNode.updateTileCoord();
        }
    }
    #endregion
	/// <summary>
	/// 缓存刷新数据
	/// </summary>
	public void resetData()
	{
		// Resets the pooled tag and event components, then empties the stacks without destroying
		// their objects. The node lists and layers are cleared and the game object pool is
		// cleaned, so init must run again before the map is used.
		foreach (var item in tileInfoTags)
        {
            item.reset();
        }

		foreach (var item in tileEvtComps)
        {
            item.reset();
        }

        mapLayers.Clear();
        viewNodeList.Clear();
        mapNodeList.Clear();

		tileInfoTags.Clear();
		tileEvtComps.Clear();

        tileGameobjPool.cleanAll();
}

    public void ShowInfoTag(bool isShow = true,bool isForce = false)
    {
        // Acts only when the requested state differs from the current one or isForce is set.
        // Hiding is always applied. Showing is skipped while the building interface is open,
        // although the flag is still set to true in that case.
        if (isInfoTagShowing != isShow||isForce)
        {
            isInfoTagShowing = isShow;
            if (!SingletonEx<BuildingInterfaceCtr>.Singleton.IsShowing ||!isShow)
            {
                foreach (var item in mapNodeList)
                {
                    item.tile.ShowInfoTag(isShow);
                }
            }
        }
    }

    /// <summary>
    /// Applies the stored display setting to every grid tile; fixed view nodes are not included.
    /// </summary>
    public void showInfoTagWithSetting()
    {
        foreach (var item in mapNodeList)
        {
            item.tile.ShowInfoTagWithSetting();
        }
    }

    #region centerAndCoord


    /// <summary>
    /// 以当前中心坐标获取屏幕区域
    /// </summary>
    private Rect scrollViewCoordRectWithCenterCoordinate(Vector2 coordinate)
	{
		// Turns a center coordinate into the origin of the rect for the grid's top-left node.
		// Integer halves are used, so with linkWidth 10 and linkHeight 9, center (50,50) gives 5
		// and 4 and an origin of (49,41). The node at row 4 and column 5, at (1,9) before the
		// shift, then lands on (50,50).
		int centerPointX = mapConfig.linkWidth/2;
		int centerPointY = mapConfig.linkHeight/2;
        int coordX = (int)coordinate.x - centerPointX + centerPointY;
        int coordY = (int)coordinate.y - centerPointY - centerPointX;
        Rect returnRect = new Rect(coordX, coordY, mapConfig.linkWidth, mapConfig.linkHeight);
        return returnRect;
    }

    /// <summary>
    /// 回到主城
    /// </summary>
    public void toPositionToMainCity(UnityAction endAction = null)
    {
        // Moves to the main city's coordinate and opens the tile menu there on arrival.
        var point = SingletonEx<DataMgr>.Singleton.getMainCity().coord;
        toPositionToCoordinateAndShowTileMenu(point.pointToVec2(), endAction);

    }

    public void toPositionAndFollowObj(Vector2 position,MarchPathItem target = null)
    {
        // targetEvt is null when no target is given; every later use of it happens only after
        // target has been checked.
        Message.MarchEvent targetEvt = target != null ? target.evt.evtSD : null;
        // Nothing happens when the same event, matched by uId and type, is already being followed.
        if (curMarchPathItem != null && curMarchPathItem.evt != null && target != null && curMarchPathItem.evt.evtSD.uId == targetEvt.uId
            && curMarchPathItem.evt.evtSD.type == target.evt.evtSD.type)
        {
            //目标没有发生变化
        }
        else
        {
            // The move may jump or animate, depending on distance. Following starts only after it
            // finishes, and only for going-out and going-back events: the camera moves in a
            // straight line to the event's end point over the time the event has left.
            toPositionToPosition(position, () =>
            {
                    //第一次移动到玩家位置 
                    if (target != null)
                    {
                        if (targetEvt.type == Message.MarchEvtType.evtGoOut || targetEvt.type == Message.MarchEvtType.evtGoBack)
                        {
                            Message.MarchEvent evt = target.evt.evtSD;
                            long duration = ToolsEx.getRemainTime(target.evt.evtSD.endTime);
                            var pos = PointToViewPos(evt.endPoint);
                            DoCameraMove_line(pos, duration, true);
                            curMarchPathItem = target;
                        }
                    }
                });
        }
    }

    public void ResetMoveByEventChange(MarchEvtModel evt)
    {
        // Stops the camera only for the event currently being followed, and only when the guide is
        // not open. curMarchPathItem is left set.
        if (curMarchPathItem== null || curMarchPathItem.evt == null || evt==null )
        {
            return;
        }
        if (curMarchPathItem.evt.evtSD.uId != evt.evtSD.uId)
        {
            return;
        }
        if (!SingletonEx<GuideCtr>.Singleton.isGuideOpen)
        {
            SingletonEx<RegionMapviewCtr>.Singleton.stopCameraMove(true);
        }
    }

    public void DoCameraMove(Vector3 endPos, float duration, bool enableTouch = false, UnityAction<Vector3> endAction = null)
    {
        // Passes the call to the view controller, which performs the camera move.
        SingletonEx<RegionMapviewCtr>.Singleton.DoCameraMove(endPos, duration, enableTouch, endAction);
    }

    public void DoCameraMove_line(Vector3 endPos, float duration, bool enableTouch, UnityAction<Vector3> endAction = null)
    {
        SingletonEx<RegionMapviewCtr>.Singleton.DoCameraMove_line(endPos, duration, enableTouch, endAction);
    }


    public void cleanFollowObj()
    {
        if (curMarchPathItem != null)
        {
            // Kills all DOTween tweens on the center object and stops the camera move before
            // forgetting the followed item.
            CenterObj.DOKill();
            if (curMarchPathItem != null)
            {
                SingletonEx<RegionMapviewCtr>.Singleton.stopCameraMove(true);
            }
            curMarchPathItem = null;
        }
    }

    public void CheckShouldCleanFollowObj(MarchPathItem item)
    {
        // Stops following when the followed item has lost its event or is the item passed in. item
        // must not be null while an item with an event is being followed.
        if (curMarchPathItem != null)
        {
            if (curMarchPathItem.evt == null)
            {
                cleanFollowObj();
            }
            else
            if (item.Equals(curMarchPathItem))
            {
                cleanFollowObj(); 
            }
        }
    }

    /// <summary>
    /// 移动屏幕到坐标位置，如果偏移距离大于5个格子就直接跳屏，否则移动屏幕
    /// </summary>
    public void toPositionToPosition(Vector2 position,
        UnityAction endAction = null)
    {
        // The target is rounded to a coordinate for the distance check only; both the jump and the
        // animated move use the exact position. Unlike toPositionToCoordinate, a target equal to
        // the current center still runs the animated move.
        var coord = ViewPosToCoord(position);
        if (isCoordBeyondScreen(coord, 5, 5))
        { 
            toPositionToPositionForce(position, endAction); 
        } 
        else
        {
            toMoveToPosition(position, endAction);
        }
    }


    public void toPositionToCoordinateAndShowTileMenu(Vector2 coordinate,
        UnityAction endAction = null)
    {
        // The menu is shown after any caller action. The tile is looked up when the action runs,
        // so it reflects the grid after the move.
        UnityAction newAction = () =>
        {
            SingletonEx<RegionMapviewCtr>.Singleton.showMapTileMenu(Singleton.getTileByCoord(coordinate),true);
        };
        if (endAction == null)
        {
            endAction = newAction;

        }
        else
        {
            endAction += newAction;
        }
        toPositionToCoordinate(coordinate,endAction);
    }


    /// <summary>
    /// 移动屏幕到坐标位置，如果偏移距离大于5个格子就直接跳屏，否则移动屏幕
    /// </summary>
    public void toPositionToCoordinate(Vector2 coordinate,
        UnityAction endAction = null)
    {
        // Jumps when the target is more than 5 coordinates away on either axis, animates when it
        // is closer, and runs endAction at once when the target is the recorded center.
        if (isCoordBeyondScreen(coordinate, 5, 5))
        { 
            toPositionToCoordinateForce(coordinate, endAction); 
        } 
        else if (!coordinate.Equals(RecordCenterCoord))
        {
            toMoveToCoordinate(coordinate, endAction);
        }else //坐标相同，后面动作直接执行
        {
            if (endAction != null)
                endAction.Invoke();
        }
    }

    /// <summary>
    /// 更新摄像机的坐标
    /// </summary>
    /// <param name="pos"></param> 
    public void updateCameraPos(Vector3 pos)
    {
        // Places the camera through the map scroll component.
        mapScroll.updateCameraPos(pos);
    }

    /// <summary>
    /// 强制移动屏幕到坐标（中间会有空白区域）
    /// </summary>
	public void toPositionToCoordinateForce(Vector2 coordinate,
		UnityAction endAction = null)
	{
		// 移动后的中心位置坐标,在新的坐标的判断上不能移动了
		scrollToCoord(coordinate, endAction);
	}

    /// <summary>
    /// 强制移动屏幕到坐标（中间会有空白区域）
    /// </summary>
    public void toPositionToPositionForce(Vector2 position, UnityAction endAction = null)
    {

        // 移动后的中心位置坐标,在新的坐标的判断上不能移动了
        scrollToPosition(position, endAction);
    }

    /// <summary>
	/// 地图放大一级
	/// </summary> 
	public void toZoomIn()
	{
	}

	/// <summary>
	/// 地图缩小一级
	/// </summary>
	public void toZoomout()
	{
 
	}

    #endregion

	#region move


    //判断坐标是否范围偏移范围x,y 能不能屏幕跳转
    public bool isCoordBeyondScreen(Vector2 coord,int x = 5,int y =5)
    {
        // Measured against the recorded center. For example, with the recorded center at (50,50),
        // target (55,44) has a distance of 5 on x, which is allowed, and 6 on y, which exceeds 5,
        // so the method returns true.
        var detaXy = recordCenterCoord - coord;
        if (Mathf.Abs(detaXy.x) <= x && Mathf.Abs(detaXy.y) <= y)
        {
            return false;
        }
        return true;
    }

    public bool isPositionBeyondScreen(Vector2 pos)
    {
        var coord = ViewPosToCoord(pos);
        return isCoordBeyondScreen(coord,5,5);
    }

    /// <summary>
    /// 移动地图到指定坐标位置
    /// </summary>
	public void toMoveToPosition(Vector2 pos, UnityAction endAction = null,float duration = 0.5f,float offsetY = 0)
	{
        // offsetY moves only the destination, which lets the view stop a little above or below the
        // given position.
        Vector2 posNew = pos;
        if (offsetY != 0)
        {
            posNew.y = posNew.y + offsetY;
        }
        Vector2 coord = ViewPosToCoord(pos);
        SingletonEx<RegionMapviewCtr>.Singleton.hideTileMenu(MapTileMenu.HideType.all);
        
        // Tile menus and info tags are hidden before the move. The tags are not shown again here;
        // that is left to the caller or to later code.
        Vector3 destPos = ViewToWorldPos(posNew);
                Singleton.ShowInfoTag(false);

        // The background is shown for the whole move and hidden again in the completion callback,
        // before endAction runs.
        SingletonEx<Common_SecCtr>.Singleton.view.showBackground(true);

        DoCameraMove(destPos, duration, enableTouch: false, endAction: vec3 =>
        {
            SingletonEx<Common_SecCtr>.Singleton.view.showBackground(false);
            if (endAction != null)
            {
                endAction.Invoke();
            }
        });
	}

    /// <summary>
    /// 移动地图到指定坐标位置
    /// </summary>
	public void toMoveToCoordinate(Vector2 coordinate, UnityAction endAction = null,float duration = 0.5f,float offsetY = 0)
	{
        // View positions and coordinates are the same values, so this passes the coordinate
        // straight through.
        Vector2 pos = CoordToViewPos(coordinate);
        toMoveToPosition(pos, endAction,duration,offsetY);
	}
    #endregion

    #region convert

    public Vector2 ViewPosToCoord(Vector2 position)
    {
        // Rounds each axis with Mathf.RoundToInt, which rounds halves to the even number: 2.5
        // becomes 2 and 3.5 becomes 4.
        return new Vector2(Mathf.RoundToInt(position.x), Mathf.RoundToInt(position.y));
    }

    /// <summary>
    /// View positions lie on the ground plane: view x maps to world x, view y maps to world z, and
    /// world y is always 0.
    /// </summary>
    public Vector3 ViewToWorldPos(Vector2 pos)
    {
        return new Vector3(pos.x, 0, pos.y);
    }

    public Vector3 PointToWorldPos(Message.Point pos)
    {
        return new Vector3(pos.x, 0, pos.y);
    }

    public Vector2 WorldToViewPos(Vector3 pos)
    {
        return new Vector2(pos.x, pos.z);
    }

	/// <summary>
	/// The identity conversion: coordinates and view positions share units.
	/// </summary>
	public Vector2 CoordToViewPos(Vector2 coordinate)
    {
        return coordinate ;
    }

    public Vector3 PointToViewPos(Message.Point pos)
    {
        return new Vector3(pos.x, 0, pos.y);
    }

    public static Vector3 CoordToWorldPos(Vector2 coord)
    {
        return new Vector3(coord.x, 0, coord.y);
    }

	/// <summary>
	/// 强制移动屏幕到中间某个坐标点
	/// </summary>
	private void scrollToCoord(Vector2 coordinate,UnityAction endAction = null)
	{
        // Moves the center straight to the coordinate and lets onScrolling shift the grids. It
        // does nothing when the center already sits exactly on the target, and endAction is then
        // never run.
        SingletonEx<RegionMapviewCtr>.Singleton.hideTileMenu(MapTileMenu.HideType.all);
        if (coordinate.x != CenterPos2D.x || coordinate.y!= CenterPos2D.y)
        {
            UnityAction  newAction = () =>
            {
                SingletonEx<RegionMapviewCtr>.Singleton.RequestMapData(coordinate, 20);
            };
            if (endAction!=null)
            {
                // With the delegate combined this way, the data request runs before the caller's
                // endAction.
                newAction += endAction;
            }
            // The CenterPos setter also cancels any follow target.
            CenterPos = ViewToWorldPos(coordinate);
            Debug.LogError("to pos:"+coordinate+"camer center:"+CenterPos);
            // The handler fires only if onScrolling sees a changed rounded coordinate. A jump
            // within the same rounded coordinate leaves it pending.
            endScrollHandler = newAction;
            onScrolling ();
        }

	}

    /// <summary>
    /// 强制移动屏幕到中间某个坐标点
    /// </summary>
    private void scrollToPosition(Vector2 pos, UnityAction endAction = null)
    {
        SingletonEx<RegionMapviewCtr>.Singleton.hideTileMenu(MapTileMenu.HideType.all);
        // Uses a tolerance of 0.1 instead of the exact comparison scrollToCoord uses, so tiny
        // differences do not trigger a jump.
        if (Mathf.Abs(CenterPos2D.x - pos.x) > 0.1 || Mathf.Abs(CenterPos2D.y - pos.y) > 0.1)
        {
            Debug.LogError("scrollTo pos:" + CenterPos2D + "->" + pos);
            CenterPos = ViewToWorldPos(pos);
            var coordinate = ViewPosToCoord(pos);
            {
                    // Here the data request is appended after the caller's endAction, the reverse
                    // of the order in scrollToCoord.
                    if (endAction != null)
                    {
                        endAction += () =>
                        {
                            SingletonEx<RegionMapviewCtr>.Singleton.RequestMapData(coordinate, 20);
                        };
                    }
                    else
                    {
                        endAction = () =>
                        {
                            SingletonEx<RegionMapviewCtr>.Singleton.RequestMapData(coordinate, 20);
                        };
                    }
            }

            endScrollHandler = endAction;
            onScrolling();
        }

    }
	/// <summary>
	/// 偏移分割versus地图连续动作时回调，到达指定的偏移值
	/// </summary> 
	public void onScrolling()
	{
		// Compares the rounded runtime center with the recorded center. When they differ, it
		// shifts the grids by the difference, records the new center, moves the small map, and
		// runs and clears any pending endScrollHandler.
		Vector2 newCoord = RunTimeCenterCoord; // 移动后的中心点

        if (newCoord.x != RecordCenterCoord.x || newCoord.y != recordCenterCoord.y)
        {

            Vector2 offset = newCoord - RecordCenterCoord; // 移动的偏移值
            
			UpdateExByScroll (offset);
			// The grids must shift before the center is recorded, because UpdateExByScroll
			// measures nothing itself and relies on the offset computed from the old recorded
			// value.
			RecordCenterCoord = newCoord;
            SingletonEx<MainInterfaceCtr>.Singleton.moveSmallMap();
            if (endScrollHandler != null)
            {
                endScrollHandler();
                endScrollHandler = null;
            }
        }
    }


	/// <summary>
	/// 记录的中心坐标变化时执行回调
	/// </summary>
	public void CenterCoordChangeHandle()
	{
		// The location display is updated only when the main interface view exists.
		if (SingletonEx<MainInterfaceCtr>.Singleton.view != null)
		{
            SingletonEx<MainInterfaceCtr>.Singleton.view.disPlayCurLocation();
		}
	}

	/// <summary>
	/// 获取屏幕偏移量通过中心地块坐标
	/// </summary>
	private Vector2 contentOffsetFromCenterCoordinate(Vector2 coordinate)
	{

		Vector2 mapSize = mapConfig.MapCoordSize;

        Vector2 centerViewPos = CoordToViewPos(coordinate);
	    float x = centerViewPos.x;
        float y = centerViewPos.y;
	
		float contentOffsetX = x - scrollSize.x * 0.5f;
		float contentOffsetY = y - scrollSize.y * 0.5f;
		if (contentOffsetX < -1 * 1)
		{ // 超过最左边
			contentOffsetX = -1 * 1;
		}
		else if (contentOffsetX + scrollSize.x > (mapSize.x - 1) * mapTileSize.x)
		{ // 超过最右边
			contentOffsetX = (mapSize.x * 2 - 1) * mapTileSize.x - scrollSize.x;
		}

		float minOffsetY = -(mapSize.y+1)*1 * mapTileSize.y;
		if (contentOffsetY < minOffsetY)
		{ // 超过最下边
            contentOffsetY = minOffsetY;
		}
		else if (contentOffsetY + scrollSize.y > (mapSize.y - 1) * 0.5f * mapTileSize.y)
		{ // 超过最上边
            contentOffsetY = mapSize.y * 2 * 1 * mapTileSize.y - scrollSize.y;
		}

        Vector2 offset = new Vector2 (contentOffsetX, contentOffsetY);
		return offset;
	}


	/// <summary>
	/// 选择地图……
	/// </summary>
	/// <param name="screenPos">Screen position.</param>
	public void selectTileAtScreenPosition(Vector2 screenPos)
	{
		Vector2 pos;
		if (RectTransformUtility.ScreenPointToLocalPointInRectangle(mapLayer.GetComponent<RectTransform>(),
		        screenPos, mapConfig.camera, out pos))
		{
			//透视显示的坐标转正常坐标系的x，y值
			Vector2 coord = ViewPosToCoord(pos);
		}
	}

	/// <summary>
	/// 转换相对滚动视图的尺寸 ViewPositon
	/// </summary>
	public Vector2 ConvertPositionFromView(Vector2 fromViewPosition, Vector2 fromViewSize)
	{
		// Scales a position from a view of another size into map content units. For example, with
		// content 25600 wide and a view 1000 wide, x = 10 becomes 256. A zero view size gives
		// infinity or NaN under float division.
		float newSizeX = this.mapContentSize.x / fromViewSize.x;
		float newSizeY = this.mapContentSize.y / fromViewSize.y;
		return new Vector2(newSizeX * fromViewPosition.x, newSizeY * fromViewPosition.y);
	}

	/// <summary>
	/// 转换相对滚动视图的尺寸
	/// </summary>
	public Vector2 ConvertPositionToView(Vector2 position, Vector2 toViewSize)
	{
		// The reverse of ConvertPositionFromView, from content units to a view of the given size.
		float newSizeX = toViewSize.x / this.mapContentSize.x;
		float newSizeY = toViewSize.y / this.mapContentSize.y;
		return new Vector2(newSizeX * position.x, newSizeY * position.y);
	}

	#endregion

	#region smallmap

	public void CreateSmallMap(){
		// Creates the small map under the parent of the map layer at the origin, and fixes its
		// size at 1000 by 1000.
		smallMapSize = new Vector2(1000, 1000);
		GameObject obj = smallMapPrefa;
		GameObject temp = CommonToolF.createGameObject(obj, mapLayer.parent, new Vector2(0, 0));
		temp.SetActive(true);
		this.smallMap = temp.transform;
		temp.GetComponent<RectTransform>().anchoredPosition= new Vector2(0, 0);
	}

	public void DestorySmallMap()
	{
		// Requires CreateSmallMap to have run, since smallMap is set only there.
		smallMap.GetComponent<SmallMap>().onDestory();
	}

	#endregion

	public void isHideRegionMap(bool isHide){
		// Passes the call on to the view controller.
		SingletonEx<RegionMapviewCtr>.Singleton.isHide(isHide);
	}

	/// <summary>
	/// 根据id获取地图元素的type
	/// </summary>
	/// <returns>The map element type by identifier.</returns>
	/// <param name="id">Identifier.</param>
	public TileTypeEnum GetMapElementTypeById(int id)
	{
		// Classifies by id range: each type covers a block of 10000 ids from 110000 to 189999,
		// resources cover 100001 to 109999, and anything else stays invalid. For example, 145000
		// gives BingZhan, and 100000 itself is invalid.
		TileTypeEnum type = TileTypeEnum.invalid;
		if (100000 < id && id < 110000)
		{
			type = TileTypeEnum.res;
		}
		else if (110000 <= id && id < 120000)
		{
			type = TileTypeEnum.ZhangAi;
		}
		else if (120000 <= id && id < 130000)
		{
			type = TileTypeEnum.ZhuJiDi;
		}
		else if (130000 <= id && id < 140000)
		{
			type = TileTypeEnum.FenJiDi;
		}
		else if (140000 <= id && id < 150000)
		{
			type = TileTypeEnum.BingZhan;
		}
		else if (150000 <= id && id < 160000)
		{
			type = TileTypeEnum.ShaoSuo;
		}
		else if (160000 <= id && id < 170000)
		{
			type = TileTypeEnum.BaoLei;
		}
		else if (170000 <= id && id < 180000)
		{
			type = TileTypeEnum.TaiKongYaoSai;
		}
		else if (180000 <= id && id < 190000)
		{
			type = TileTypeEnum.YueQianZhan;
		}

		return type;
	}

	public EnumCityTileType getCityTileType(int id)
	{
		TileTypeEnum type = GetMapElementTypeById(id);
		EnumCityTileType cityType = EnumCityTileType.invalid;
		// Only ZhuJiDi, FenJiDi and TaiKongYaoSai ids get a city type. Ids 120000 and 130000 are
		// center, and TaiKongYaoSai ids from 170000 to 170099 are center because dividing them by
		// 100 gives 1700. For example, 170050 is center, while 170100 and 120005 are around.
		if (type == TileTypeEnum.ZhuJiDi || type == TileTypeEnum.FenJiDi || type == TileTypeEnum.TaiKongYaoSai)
		{
			switch (id)
			{
				case 120000:
				case 130000:
					cityType = EnumCityTileType.center;
					break;
				default:
					if (id / 100 == 1700)
					{
						cityType = EnumCityTileType.center;
					}
					else
					{
						cityType = EnumCityTileType.around;
					}
					break;
			}

		}
		return cityType;
	}

	/// <summary>
	/// 刷新临添加的坐标节点
	/// </summary>
	/// <param name="evt">Evt.</param>
	public void refreshTileDesFlag(MarchEvtModel evt)
	{
		// The start and end points of a march are both refreshed, since a flag may change at
		// either end.
		refreshTileDesFlag(evt.evtSD.startPoint);
		refreshTileDesFlag(evt.evtSD.endPoint);
	}

	public void refreshTileDesFlag(Message.Point point)
	{
		refreshTileDesFlag(point.x, point.y);
	}

	public void refreshTileDesFlag(Vector2 coord)
	{
		refreshTileDesFlag(coord.x, coord.y);
	}

	public void refreshTileDesFlag(float x, float y)
	{
		// Does nothing when the coordinate lies outside the loaded window, where getTile returns
		// null.
		var tile = getTile(x, y);
		if (tile != null)
		{
			tile.updateDestinationFlagByMarchEvt();
		}
	}
	#region refresh

    //------------refresh 地图--------------
	public void refreshTileInfo(Message.Point point)
	{
		refreshTileInfo(point.x, point.y);
	}

	public void refreshTileInfo(Vector2 coord)
	{
		refreshTileInfo(coord.x, coord.y);
	}

	public void refreshTileInfo(float x, float y)
	{
		// As with the other refresh helpers, only tiles inside the current grid window are
		// refreshed.
		var tile = getTile(x, y);
		if (tile != null)
		{
			tile.refresh();
		}
	}
    //刷新可视区域
    public void refreshView()
    {

        // Requests data around the recorded center within a range of 20, and only once the view
        // has loaded.
        if (SingletonEx<RegionMapviewCtr>.Singleton.isLoadView)
        {
            SingletonEx<RegionMapviewCtr>.Singleton.RequestMapData(RecordCenterCoord, 20);
        }
    }

    public void refreshViewByDeclareWarEnd(long unionId,DeclareWar war)
    {
        if (SingletonEx<RegionMapviewCtr>.Singleton.isLoadView)
        {
            // Refreshes on the first report for a union or when its war state changes; repeated
            // reports of the same state are ignored. Nothing is cached while the view is not
            // loaded, so the next report still refreshes.
            if (!declareUnionIds.ContainsKey(unionId))
            {

                declareUnionIds[unionId] = war.isDeclareWar;
                refreshView();
                Debug.LogError("refreshViewByDeclareWarEnd:" + war.isDeclareWar);
            }else if (war.isDeclareWar != declareUnionIds[unionId])
            {
                declareUnionIds[unionId] = war.isDeclareWar;
                refreshView();
                Debug.LogError("refreshViewByDeclareWarEnd:" + war.isDeclareWar);
            }
        }
    }
    #endregion

	public MapTile getTile(Message.Point point)
	{
		return getTile(point.x, point.y);
	}

	public MapTile getTileByCoord(Vector2 coord)
	{
		return getTile(coord.x, coord.y);
	}


	public MapTile getTile(float x, float y)
	{
		// Linear search over both grids. The arguments are cut to whole numbers toward zero, so
		// (3.9, -0.5) matches coordinate (3, 0). Fixed view nodes are not searched, and null is
		// returned outside the loaded window.
		foreach (var item in mapNodeList)
		{
			var coord = item.Coord;
			if (coord.x == (int)x)
			{
				if (item.Coord.y == (int)y)
				{
					return item.tile;
				}
			}
		}
		return null;
	}

	public void refreshAllTileEvt()
	{
        // Assumes every grid node has a tile, which OrderCreateMapNode guarantees after init.
        for (int i = 0; i < mapNodeList.Count; i++)
        {
            MapTile tile = mapNodeList[i].tile;
            tile.refreshTileEvt();
        }
	}



    //刷新地块队伍信息，行动和驻守
    public void refreshTileEvtByCoord(Vector2 coord)
	{
		// Updates only tiles inside the loaded window.
		var tile = getTileByCoord(coord);
		if (tile != null)
		{
			tile.refreshTileEvt();
		}
	}

    public void refreshMapRandomEvtByCoord(Vector2 coord)
    {
        var tile = getTileByCoord(coord);
        if (tile != null)
        {
            tile.updateRandomEvt();
        }
    }

    public void refreshMapTradeEvtByCoord(Vector2 coord)
    {
        var tile = getTileByCoord(coord);
        if (tile != null)
        {
            tile.updateTradeEvt();
        }
    }

    public void refreshMapMarkByCoord(Vector2 coord)
	{
        var tile = getTileByCoord(coord);
        if (tile != null)
        {
        	tile.updateMapandUnionMark();
        }
	}

	//刷新事件type，刷新周围九宫格坐标

	public void refreshAroundCoordAndSelf(Vector2 centerCoord)
	{
        // The controller supplies the center coordinate together with its neighbors, and each tile
        // among them that is loaded gets refreshed.
        var coordArray = SingletonEx<RegionMapviewCtr>.Singleton.getAroundCoordAndSelf(centerCoord);
		foreach (var coord in coordArray)
		{

			refreshTileInfo(coord);
		}
	}


	public int getStarId(int x, int y)
	{
		// Terrain data stores three values per coordinate, laid out with the flat index x ×
		// mapCoordSize.x + y, and this reads the second value divided by 10. For example, with
		// mapCoordSize.x of 200, (3,5) gives 605 and array index 1816.
		int id = (int)(x * mapCoordSize.x) + y;
		int length = mapConfig.mapTerrainDataLength;
		int index = id * 3 + 1;
		// Returned as is whenever the coordinate or the index falls outside the bounds checked
		// below.
		int starId = 14;
		if (index < length && index > -1 && x > -1 && y > -1 && x < mapCoordSize.x && y < mapCoordSize.x)
			starId = MapTerrainData[index] / 10;
		return starId;
	}

	public int getStarIdByCoord(Vector2 coord)
	{
		int x = (int)coord.x;
		int y = (int)coord.y;
		return getStarId(x, y);
	}

	public int getTileId(Vector2 coord)
	{
		int x = (int)coord.x;
		int y = (int)coord.y;
		return getTileId(x, y);
	}
	public int getTileId(int x, int y)
	{
		int id = 1;
		// Uses the same flat layout as getStarId but reads the first of the three values; 1 is
		// returned when out of bounds.
		int coordId = (int)(x * mapCoordSize.x) + y;
		int length = mapConfig.mapTerrainDataLength;
		int index = coordId * 3;
		if (index < length && index > -1 && x > -1 && y > -1 && x < mapCoordSize.x && y < mapCoordSize.x)
		{
			id = MapTerrainData[index];
            // The stored value is offset by 81 before it is returned, so callers such as
            // getLandNameBeanByCoord look up the shifted id.
            id += 81;
		}
		return id;
	}

    public t_landNameBean getLandNameBeanByCoord(Vector2 coord)
    {
        // The id passed to the bean factory already includes the offset added in getTileId.
        int id = getTileId(coord);
        return BeanFactory.getLandNameBeanByTileId(id);
    }

 
    //判断是否在可视区域

    public bool IsPosVisible(Vector3 pos)
    {
        // Projects the world position through the map camera and treats it as visible only when it
        // falls strictly inside the screen, so a point exactly on an edge counts as not visible.
        var screenPos = mapCamera.WorldToScreenPoint(pos);
        var screenSize =  ToolsEx.screenSize();

        //判定当前部队是否在屏幕内容,判断当前部队是否在摄像机正前方
        if (screenPos.x > 0 && screenPos.y > 0 && screenPos.x < screenSize.x && screenPos.y < screenSize.y)
        {
            return true;
        }
        return false;
    }
}
