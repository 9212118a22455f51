/*
 * Drives the region map scene from the controller side: it forwards camera, layer, march-path and
 * tile-menu calls to the loaded RegionMapview, and exchanges map messages with the server. Map
 * data flows in three steps: RequestMapData builds a clamped rectangle around a coordinate,
 * reqMapRefresh sends it, and resMapRefresh stores the tiles in DataMgr. On the first response
 * after a request, resMapRefresh also runs one-time march and build-event setup, which reset
 * rearms. Tile clicks go through showMapTileMenu, which either shows a config-driven menu or
 * requests tile detail that resTiledDetailInfo attaches to view.curTile. The neighbour queries
 * share the aroundCoords list, and RegionMapModel holds the server centre used to decide when a
 * new wide request is due.
 */
using Message;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Events;

/// <summary>
/// Region mapview ctr.
/// </summary>
public class RegionMapviewCtr : Controller<RegionMapviewCtr>
{
    /// <summary>
    /// Shared scratch list for the neighbour queries: getAroundCoords clears and refills it, so a
    /// list returned by one call is overwritten by the next. isCanZhanLing and
    /// getAroundCoordAndSelf append extra entries to it. It is created in Init, so neighbour
    /// queries need Init to have run first.
    /// </summary>
    public List<Vector2> aroundCoords;

    public RegionMapview view;
    private RegionMapModel _model;

    /// <summary>
    /// Stays true until the first map response that arrives after a request has been sent, and
    /// gates the one-time setup in resMapRefresh; its value is mirrored into DataMgr.
    /// </summary>
    public bool isFirstMapRefresh = true;
    /// <summary>
    /// Cleared on the first send in reqMapRefresh; resMapRefresh checks it so the one-time setup
    /// runs only for a response that follows a request from this controller.
    /// </summary>
    public bool isfirsrReqMap = true;

    /// <summary>
    /// Reused Point that ReqGiveUpTile fills and hands to the outgoing message, so each give-up
    /// request overwrites the values of the previous one.
    /// </summary>
    public Point tempPoint = new Point();

    public RegionMapviewCtr()
        : base()
    {

    }
    /// <summary>
    /// 是否已经加载了界面
    /// </summary>
    public bool isLoadView
    {
        get
        {
            // Loaded means both the view object and its root GameObject exist; most wrappers below
            // check this, so calls made before the view loads are silently ignored.
            return view != null && view.RootObject != null;
        }
    }

    /// <summary>
    /// init this instance.
    /// </summary>
    public override void Init()
    {
        // Registers the two response handlers; without this, replies to reqMapRefresh and
        // reqTiledDetailInfo would never reach resMapRefresh or resTiledDetailInfo.
        base.Init();
        //订阅服务器消息
        this.addMsgReceiver<ResMapRefresh>(resMapRefresh);
        //订阅服务器消息
        this.addMsgReceiver<ResTiledDetailInfo>(resTiledDetailInfo);

        aroundCoords = new List<Vector2>();
    }

    /// <summary>
    /// Gets or sets the model.
    /// </summary>
    /// <value>The model.</value>
    public RegionMapModel Model
    {
        get
        {
            // Creates the model on first access, so Model returns null only after null has been
            // assigned through the setter.
            if (_model == null)
            {
                _model = new RegionMapModel();
            }
            return _model;
        }
        set
        {
            _model = value;
        }
    }

    #region get

    public Camera mapCamera3D()
    {
        // Returns null while the view is not loaded, so callers must null-check the camera.
        if (view != null && isLoadView)
        {
            return view.mapCamera;
        }
        return null;
    }

    #endregion get

    #region menu

    public void showGlassEffect()
    {
    }

    public void hideGlassEffect()
    {
    }
    #endregion menu

    #region MainMono

    public void stopCameraMove(bool isForce = false)
    {
        // mapScroll is checked separately because a loaded view can still lack its scroll
        // component.
        if (isLoadView && view.mapScroll != null)
        {
            view.mapScroll.stopCameraMove(isForce);
        }
    }
    public void DoCameraMove(Vector3 endPos, float duration, bool enableTouch, UnityAction<Vector3> endAction = null)
    {
        if (isLoadView && view.mapScroll != null)
        {
            view.mapScroll.DoCameraMove(endPos, duration, enableTouch, endAction);
        }
    }
    public void DoCameraMove_line(Vector3 endPos, float duration, bool enableTouch, UnityAction<Vector3> endAction = null)
    {
        if (isLoadView && view.mapScroll != null)
        {
            view.mapScroll.DoCameraMove_line(endPos, duration, enableTouch, endAction);
        }
    }
    public void swithEnviromentLight(EnvironmentLightType type = EnvironmentLightType.RegionMap)
    {
        if (view != null)
        {
            view.swithEnviromentLight(type);
        }
    }
    /// <summary>
    /// 打开或隐藏主场景界面进入战斗隐藏，结束后打开
    /// </summary>
    /// <param name="isHide"></param>
    public void hideView(bool isHide = true)
    {
        if (view != null)
        {
            if (isHide)
            {
                // Hiding switches to fight-scene lighting; showing dispatches regionMapShow and
                // restores region-map lighting, so each branch pairs visibility with its lighting.
                view.Hidden();
                view.swithEnviromentLight(EnvironmentLightType.FightScene);
            }
            else
            {
                view.Show();
                GlobalED.dispatchEvent(EventId.regionMapShow);
                view.swithEnviromentLight(EnvironmentLightType.RegionMap);
            }
        }
    }
    /// <summary>
    /// 获取战斗选择光圈
    /// </summary>
    /// <returns></returns>
    public GameObject getTroopSelect(EnumEvtBelong belong = EnumEvtBelong.own)
    {
        if (isLoadView)
        {
            return view.getTroopSelect(belong);
        }
        return null;
    }

    public void resetTroopSelect()
    {
        if (isLoadView)
        {
            view.resetTroopSelect();
        }
    }

    /// <summary>
    /// 设置相机跟随目标
    /// </summary>
    /// <param name="target"></param>
    public void setFollowTarget(Transform target)
    {
        // Requires view, root and ui_RegionMapMono before handing the follow target to mapScroll.
        if (view != null && view.RootObject != null && view.ui_RegionMapMono != null)
        {
            view.mapScroll.setFollowTarget(target);
        }
    }

    /// <summary>
    /// 清空相机跟随目标
    /// </summary>
    public void cleanFollowTarget()
    {
        if (view != null && view.RootObject != null && view.ui_RegionMapMono != null)
        {
            view.mapScroll.cleanFollowTarget();
        }
    }
    #endregion MainMono

    #region get set

    public Message.MapTileInfo GetMapInfoByCoor(Vector2 coord)
    {
        // The casts truncate toward zero, so (3.7, -0.5) is looked up as tile (3, 0).
        return this.GetMapInfoByCoor((int)coord.x, (int)coord.y);
    }

    public Message.MapTileInfo GetMapInfoByCoor(int x, int y)
    {
        //客户端星球id
        int starId = RegionMapManager.Singleton.getStarId(x, y);
        // Reads local data keyed by the client star id from getStarId plus the tile coordinates. A
        // null result means DataMgr holds nothing for that tile, and the neighbour checks below
        // treat that as not owned or not a resource.
        return SingletonEx<DataMgr>.Singleton.getMapInfo(starId, x, y);
    }

    /// <summary>
    /// 更新当前视角中心坐标
    /// </summary>
    /// <param name="centerCoord"></param>
    public void updateCurrentCenterCoord(Vector2 centerCoord)
    {
        if (view != null && view.RootObject != null)
        {
            view.updateCurrentCenterCoord(centerCoord);
        }
    }

    /// <summary>
    /// 点状图用来设置开始点和结束点
    /// </summary>
    /// <param name="startpos">Startpos.</param>
    /// <param name="endpos">Endpos.</param>
    public void SetPreMarchPathWithPos(Vector3 startpos, Vector3 endpos)
    {
        if (isLoadView)
        {
            view.SetPreMarchPathWithPos(startpos, endpos);
        }
    }

    /// <summary>
    /// 依靠两点地块设置开始点和结束点
    /// </summary>
    /// <param name="startCoord">Start coord.</param>
    /// <param name="endCoord">End coord.</param>
    public void SetPreMarchPath(Vector2 startCoord, Vector2 endCoord)
    {
        // Converts both tile coordinates to view positions and reuses the position overload, so
        // its isLoadView guard applies here too.
        Vector3 startpos = RegionMapManager.Singleton.CoordToViewPos(startCoord);
        Vector3 endpos = RegionMapManager.Singleton.CoordToViewPos(endCoord);
        SetPreMarchPathWithPos(startpos, endpos);
    }

    public void hidePreMarchPath()
    {
        if (isLoadView)
        {
            view.hidePreMarchPath();
        }
    }

    public void addTo3DLayer(GameObject obj, Vector2 mapCoord, float height = 0.0f, EnumMap3DLayer layer = EnumMap3DLayer.ground)
    {
        if (isLoadView)
        {
            view.addTo3DLayer(obj, mapCoord, height, layer);
        }
    }

    public void addTo3DLayer(GameObject obj, EnumMap3DLayer layer = EnumMap3DLayer.ground)
    {
        if (isLoadView)
        {
            view.addTo3DLayer(obj, layer);
        }
    }
    /// <summary>
    /// 目前用于addto ui层
    /// </summary>
    public void addToLayer(GameObject obj, EnumMapLayer layer)
    {
        if (isLoadView)
        {
            view.addToLayer(obj, layer);
        }
    }

    /// <summary>
    /// 刷新地表
    /// </summary>
    public void updateTileGround()
    {
        if (isLoadView)
        {
            if (view.tileGround != null)
            {
                view.tileGround.Update();
            }
        }
    }

    /// <summary>
    /// 请求一块地图
    /// </summary>
    /// <param name="coord"></param>
    public void ReqestMapOneTileData(Vector2 coord)
    {
        // Offset 0 requests a rectangle collapsed to this single tile. Because 0 is not above 5,
        // it also leaves Model.CurServerCoord unchanged, keeping the current screen-centre
        // reference.
        RequestMapData(coord, 0);
    }

    /// <summary>
    /// 与当前请求所在的坐标超出范围
    /// </summary>
    /// <param name="coord"></param>
    /// <returns>超出范围返回true</returns>
    public bool isCoordBeyondScreen(Vector2 coord, int x = 10, int y = 10)
    {
        // Measures distance from the centre of the last wide request, and both axes must be
        // strictly within the limits to count as on screen. With CurServerCoord (50,50) and the
        // default 10, coord (59,41) gives (-9,9) and returns false, while (60,50) gives (-10,0)
        // and returns true.
        Vector2 dis = Model.CurServerCoord - coord;
        if (Mathf.Abs(dis.x) < x && Mathf.Abs(dis.y) < y)
        {
            return false;
        }
        return true;
    }

    /// <summary>
    /// 客户端传的坐标，服务器传的范围依然以视野范围近似，如果在服务器的发送范围
    /// </summary>
    /// <param name="coord"></param>
    public void requestMapDataBeyondScreen(Vector2 coord)
    {
        if (isCoordBeyondScreen(coord))
        {
            RequestMapData(coord);
        }
    }

    /// <summary>
    /// 若超出范围，重新请求
    /// </summary>
    /// <returns></returns>
    public bool requestCurCenterMapDataBeyondScreen()
    {
        // Checks the centre recorded by RegionMapManager and returns true only when a new wide
        // request was sent.
        Vector2 centerCoord = RegionMapManager.Singleton.RecordCenterCoord;
        if (isCoordBeyondScreen(centerCoord))
        {
            RequestMapData(centerCoord);
            return true;
        }
        return false;
    }

    public void RequestMapData(Vector2 coord, int offset = 20)
    {
        // Only wide requests (offset above 5) move the recorded server centre that
        // isCoordBeyondScreen compares against.
        if (offset > 5)
        {
            Model.CurServerCoord = coord;
        }
        Vector2 mapSize = RegionMapManager.Singleton.mapCoordSize;
        RectPoint rectPoint = new RectPoint();
        Point leftTop = new Point();
        // leftTop is (x-offset, y+offset) and rightBottom is (x+offset, y-offset), so y grows
        // upward; each value is clamped into [0, mapCoordSize] and then truncated. Example: coord
        // (10,30), offset 20 and size (100,100) give leftTop (0,50) and rightBottom (30,10).
        leftTop.x = (int)Mathf.Clamp(coord.x - offset, 0f, mapSize.x);
        leftTop.y = (int)Mathf.Clamp(coord.y + offset, 0f, mapSize.y);
        rectPoint.leftTop = leftTop;
        Point rightBottom = new Point();
        rightBottom.x = (int)Mathf.Clamp(coord.x + offset, 0f, mapSize.x);
        rightBottom.y = (int)Mathf.Clamp(coord.y - offset, 0f, mapSize.y);
        rectPoint.rightBottom = rightBottom;

        //区分客户本地展示数据以及要请求的服务器数据
        //逻辑星球id
        if (SingletonEx<DataMgr>.Singleton.user == null)
        {
            Debug.LogError(string.Empty);
        }
        long userId = SingletonEx<DataMgr>.Singleton.user.userId;
        //所在星球的逻辑id
        int starId = RegionMapManager.Singleton.getStarIdByCoord(coord);
        reqMapRefresh(userId, starId, rectPoint);
        //向服务器发送协议请求地图数据
    }

    public void showMapAnimation()
    {
    }
    #endregion get set

    #region event

    public void isHideMap(bool isHide)
    {
        if (view != null && view.RootObject != null)
        {
            // Toggles the whole map root, while isHide below toggles only the two UI objects and
            // leaves the map itself active.
            view.RootObject.SetActive(!isHide);
        }
    }

    public void isHide(bool isHide)
    {
        if (view != null && view.RootObject != null && view.ui_RegionMapMono != null)
        {
            view.ui_RegionMapMono.gameObject.SetActive(!isHide);
            view.ui_MainInterfaceView.gameObject.SetActive(!isHide);
        }
    }

    public void hideTileMenu(MapTileMenu.HideType type = MapTileMenu.HideType.all)
    {
        // The menu and its mGo must both exist, so these calls do nothing before the menu
        // GameObject is built.
        if (view != null && view.RootObject != null && view.tileMenu != null && view.tileMenu.mGo != null)
        {
            view.tileMenu.hideTileMenu(type);
        }
    }

    public void updateTileMenu()
    {
        if (view != null && view.RootObject != null && view.tileMenu != null && view.tileMenu.mGo != null)
        {
            view.tileMenu.updateTileMenu();
        }
    }
    /// <summary>
    /// 隐藏功能界面
    /// </summary>
    /// <param name="oncomplete"></param>
    public void hideFunctionPanel(UnityAction oncomplete = null)
    {
        if (view != null && view.RootObject != null && view.mainUI != null)
        {
            view.mainUI.hideFunctionPanel(oncomplete);
        }
    }
    #endregion

    #region 网络
    public void reset()
    {
        // Rearms both first-request flags and clears the user's own-tile data in DataMgr, so the
        // next request and response repeat the one-time setup in resMapRefresh.
        isFirstMapRefresh = true;
        SingletonEx<DataMgr>.Singleton.isFirstMapRefresh = isFirstMapRefresh;
        isfirsrReqMap = true;
        SingletonEx<DataMgr>.Singleton.ClearOwnTileInfo();
    }

    /// <summary>
    /// 点图片 显示菜单  去请求数据
    /// </summary>
    /// <returns></returns>
    private void reqMapRefresh(long userId, int starId, RectPoint rectPoint)
    {
        // Replaces DataMgr.curScreenPosKey with the current ToolsEx.getPosKeyList() result before
        // each send, so it reflects the keys at the time of the latest request.
        SingletonEx<DataMgr>.Singleton.curScreenPosKey.Clear();
        SingletonEx<DataMgr>.Singleton.curScreenPosKey.AddRange(ToolsEx.getPosKeyList());

        ReqMapRefresh m = new ReqMapRefresh();
        m.userId = userId;
        m.starId = starId;
        m.rectPoint = rectPoint;

        this.sendMessage(m);
        if (isfirsrReqMap)
        {
            isfirsrReqMap = false;
        }
    }

    /// <summary>
    /// 点图片 显示菜单  收到消息
    /// </summary>
    /// <param name="msg"></param>
    private void resMapRefresh(RMessage msg)
    {
        ResMapRefresh res = msg.deserialize<ResMapRefresh>();

        // DataMgr stores the tile list first, so the guide check and the setup below read the
        // fresh map data.
        SingletonEx<DataMgr>.Singleton.updateMap(res.mapList);

        // Dispatched on every response, not just the first, with GuideCtr's current guide ids as
        // the argument.
        SingletonTemplate<GlobalED>.Singleton.ED.dispatchEvent(5000026, SingletonEx<GuideCtr>.Singleton.currGuideIds);//获取主城区数据完毕,检查引导 cid

        // Runs once per reset: a request must have gone out and no earlier response may have done
        // it. It adds march path arrows for all march events, queues march and build events in
        // DataMgr, and schedules showMapAnimation after 0.1 s.
        if (!isfirsrReqMap && isFirstMapRefresh)
        {
            isFirstMapRefresh = false;
            SingletonEx<DataMgr>.Singleton.isFirstMapRefresh = isFirstMapRefresh;
            //更新行军中的路线箭头
            MarchPathMgr.Singleton.addMarchItemWithEvent(SingletonEx<DataMgr>.Singleton.getMarchEvents().ToArray());
            //更新主城区所展示的buildevt
            SingletonEx<DataMgr>.Singleton.addAllMarchAndBuildEvtToQuene();
            DelayAction.delayCall(0.1f, showMapAnimation);
        }
    }

    /// <summary>
    /// 点击了 tile （领地之类的地形、npc城、天牢等）
    /// </summary>
    /// <param name="starId">Star identifier.</param>
    /// <param name="point">Point.</param>
    public void reqTiledDetailInfo(int starId, Point point)
    {
        ReqTiledDetailInfo m = new ReqTiledDetailInfo();
        m.starId = starId;
        m.point = point;
        this.sendMessage(m);
    }

    /// <summary>
    /// 获取当前具体信息 tile（领地之类的地形、npc城、天牢等）
    /// </summary>
    /// <param name="msg"></param>
    private void resTiledDetailInfo(RMessage msg)
    {
        ResTiledDetailInfo res = msg.deserialize<ResTiledDetailInfo>();

        // Depends on showMapTileMenu having stored the clicked tile in view.curTile before
        // reqTiledDetailInfo was sent; the detail is attached to that tile and its menu is then
        // shown.
        view.curTile.DataDetailSD = res;

        view.tileMenu.showTileMenu(view.curTile);
    }


    /// <summary>
    /// 越界判断是否占领
    /// </summary>
    /// <returns></returns>
    public bool isCanZhanLing(Vector2 coord, params Vector2[] coordList)
    {
        bool b = false;

        // When OpenJiedi in gmtoolData is off, every coordinate is allowed. Otherwise the eight
        // neighbours plus any extra coords are tested, and the first one that passes ends the loop
        // with true.
        if (!SingletonEx<DataMgr>.Singleton.gmtoolData.OpenJiedi)
            return true;

        //四周不是己方领地不可接敌
        getAroundCoords(coord);

        // Extra coordinates are appended to the shared aroundCoords list, so they last only until
        // the next neighbour query.
        if (coordList != null)
            for (int i = 0; i < coordList.Length; i++)
                aroundCoords.Add(coordList[i]);

        for (int i = 0; i < aroundCoords.Count; i++)
        {
            MapTileInfo mapInfo = GetMapInfoByCoor(aroundCoords[i]);
            // Tiles without map info keep -1 for every id, which fails the ownership match, the
            // supUnionId > 0 test and, when the player has a union, the union match.
            long unionId = -1;
            long supunionId = -1;
            long playerId = -1;
            if (mapInfo != null)
            {
                unionId = mapInfo.unionId;
                supunionId = mapInfo.supUnionId;
                playerId = mapInfo.playerId;
            }
            long myunionId = SingletonEx<DataMgr>.Singleton.user.myUnion.unionId;
            long userId = SingletonEx<DataMgr>.Singleton.user.userId;
            // Order matters: a tile owned by the player passes even when isOccupied() holds or the
            // player has no union. Only after that do the union checks run, and a set supUnionId
            // alone decides, compared with the player's union id. Example: a neighbour with
            // supUnionId 7 and unionId 3 does not pass for a player in union 3.
            if (userId == playerId)
                b = true;
            //判断是否占领 未占领 不可接敌
            else if (SingletonEx<DataMgr>.Singleton.isOccupied() || myunionId <= 0)
            {
                b = false;
            }
            else if (supunionId > 0)//超级联盟id大于0
            {
                if (supunionId == myunionId)
                    b = true;
            }
            else if (unionId == myunionId)
            {
                b = true;
            }
            if (b)
                break;
        }

        return b;
    }

    /// <summary>
    /// 请求 放弃领地
    /// </summary>
    /// <param name="coord">坐标 local</param>
    public void ReqGiveUpTile(bool isCancel, Vector2 coord)
    {
        // Coordinates are truncated into the shared tempPoint, which becomes the message's point.
        tempPoint.x = (int)coord.x;
        tempPoint.y = (int)coord.y;
        //所在星球的逻辑id
        int starId = RegionMapManager.Singleton.getStarIdByCoord(coord);

        // evtId stays 0 unless a build event of type giveUp exists on this tile; in that case its
        // uId is sent along with isCancel.
        long evtId = 0;
        MapBuildEvent evt = SingletonEx<DataMgr>.Singleton.getMapBuildEvt(starId, coord);
        if (evt != null)
        {
            if (evt.type == MapBuildEvtType.giveUp)
            {
                evtId = evt.uId;
            }
        }
        //发送请求
        reqGiveUpTile(isCancel, starId, tempPoint, evtId);
    }

    /// <summary>
    /// 放弃地块 send
    /// </summary>
    private void reqGiveUpTile(bool isCancel, int starId, Point point, long evtId = 0)
    {
        ReqFangQiTiled m = new ReqFangQiTiled();
        m.isCancel = isCancel;
        m.starId = starId;
        m.point = point;
        m.eventId = evtId;
        this.sendMessage(m);
    }
    #endregion 网络

    #region search

    /// <summary>
    /// 周围坐标集合
    /// </summary>
    /// <param name="centerCoord"></param>
    /// <returns></returns>
    public List<Vector2> getAroundCoordAndSelf(Vector2 centerCoord)
    {
        getAroundCoords(centerCoord);
        // Appends the centre to the shared list, giving nine entries, and returns aroundCoords
        // itself rather than a copy.
        aroundCoords.Add(centerCoord);
        return aroundCoords;
    }

    public List<Vector2> getAroundCoords(Vector2 centerCoord)
    {
        aroundCoords.Clear();
        // Fills the eight neighbours: up, right, left and down, then the diagonals (+1,+1),
        // (-1,-1), (-1,+1) and (+1,-1). For centre (5,5) this yields (5,6), (6,5), (4,5), (5,4),
        // (6,6), (4,4), (4,6) and (6,4).
        aroundCoords.Add(centerCoord + Vector2.up);
        aroundCoords.Add(centerCoord + Vector2.right);
        aroundCoords.Add(centerCoord + Vector2.left);
        aroundCoords.Add(centerCoord + Vector2.down);
        aroundCoords.Add(centerCoord + Vector2.one);
        aroundCoords.Add(centerCoord - Vector2.one);
        aroundCoords.Add(centerCoord + Vector2.left + Vector2.up);
        aroundCoords.Add(centerCoord + Vector2.down + Vector2.right);
        return aroundCoords;
    }
    /// <summary>
    /// 获取周围属于自己的坐标
    /// </summary>
    /// <param name="centerCoord"></param>
    /// <returns></returns>
    public List<Vector2> getOwnAroundCoords(Vector2 centerCoord)
    {
        List<Vector2> listCoord = getAroundCoords(centerCoord);
        // Returns a new list holding only the neighbours whose map info names the current user as
        // owner; neighbours without info are skipped.
        List<Vector2> canbuildCoord = new List<Vector2>();
        long playerId = SingletonEx<DataMgr>.Singleton.user.userId;
        for (int i = 0; i < listCoord.Count; i++)
        {
            MapTileInfo mapInfo = GetMapInfoByCoor(listCoord[i]);
            if (mapInfo != null)
            {
                if (mapInfo.playerId == playerId)
                {
                    canbuildCoord.Add(listCoord[i]);
                }
            }
        }
        return canbuildCoord;
    }

    public bool isAllAroundCoordBelongOwn(Vector2 centerCoord)
    {
        List<Vector2> listCoord = getAroundCoords(centerCoord);
        long playerId = SingletonEx<DataMgr>.Singleton.user.userId;
        for (int i = 0; i < listCoord.Count; i++)
        {
            MapTileInfo mapInfo = GetMapInfoByCoor(listCoord[i]);
            // A neighbour with no map info counts as not owned, so one unloaded tile makes the
            // result false.
            if (mapInfo == null)
            {
                return false;
            }
            else
            {
                if (mapInfo.playerId != playerId)
                {
                    return false;
                }
            }
        }
        return true;
    }

    public bool isAllAroundCoordIsRes(Vector2 centerCoord)
    {
        List<Vector2> listCoord = getAroundCoords(centerCoord);
        for (int i = 0; i < listCoord.Count; i++)
        {
            MapTileInfo mapInfo = GetMapInfoByCoor(listCoord[i]);
            if (mapInfo == null)
            {
                return false;
            }
            else
            {
                // Each neighbour's element id is resolved through RegionMapManager; all eight must
                // be res, and missing info returns false.
                TileTypeEnum type = RegionMapManager.Singleton.GetMapElementTypeById(mapInfo.elementType);
                if (type != TileTypeEnum.res)
                {
                    return false;
                }
            }
        }
        return true;
    }

    /// <summary>
    /// 周围没有任何build evt
    /// </summary>
    /// <param name="centerCoord"></param>
    /// <returns></returns>
    public bool isAllAroundCoordWithOutEvt(Vector2 centerCoord)
    {
        List<Vector2> listCoord = getAroundCoords(centerCoord);

        foreach (Vector2 vec in listCoord)
        {
            // A build event on any of the eight neighbours returns false; the centre tile itself
            // is not checked.
            int _starId = RegionMapManager.Singleton.getStarId((int)vec.x, (int)vec.y);
            MapBuildEvent evt = SingletonEx<DataMgr>.Singleton.getMapBuildEvt(_starId, vec);
            if (evt != null)
            {
                return false;
            }
        }
        return true;
    }
    #endregion

    #region 请求地图信息模型

    /// <summary>
    /// 请求地图信息 客户端->服务器
    /// </summary>
    /// <param name="_x">_x.</param>
    /// <param name="_y">_y.</param>
    /// <param name="_first">If set to <c>true</c> _first.</param>
    public void cs_getAreaMap(int _x, int _y, bool _first = false)
    {
    }

    /// <summary>
    /// 请求地图信息 服务器返回
    /// </summary>
    /// <param name="data">Data.</param>
    [NetMethord]
    public void sc_getAreaMap(sc_getAreaMap data)
    {
    }

    public void CheckEvent(EventModelSD m_evnet)
    {
    }

    private void UpdateEvent(EventModelSD m_evnet)
    {
    }

    /// <summary>
    /// 判断是否在视野范围内
    /// </summary>
    /// <param name="x"></param>
    /// <param name="y"></param>
    public bool CheckInView(int x, int y)
    {
        // With no view points loaded, nothing is in view.
        if (Model.viewPoint == null || Model.viewPoint.Length == 0)
        {
            return false;
        }
        Vector2 coord = new Vector2(x, y);
        float dis = 0f;
        foreach (ViewPointSD vp in Model.viewPoint)
        {
            Vector2 position = new Vector2(vp.position.x, vp.position.y);
            // Inside means strictly closer than the view point's radius r. Example: a point at
            // (10,10) with r 5 contains (13,13) at about 4.24, but not (14,13) at exactly 5.
            dis = Vector2.Distance(coord, position);
            if (dis < vp.r * 1f)
            {
                return true;
            }
        }
        return false;
    }

    /// <summary>
    /// 显示地块菜单
    /// </summary>
    /// <param name="mapTile"></param>
    public void showMapTileMenu(MapTile mapTile, bool isNeedRefresh = false)
    {
        if (view == null || view.RootObject == null || view.tileMenu == null)
            return;
        // While a guide is open, its mask is displayed before the menu logic runs.
        if (SingletonEx<GuideCtr>.Singleton.isGuideOpen)
            SingletonEx<GuideCtr>.Singleton.displayMask(true);

        if (!isNeedRefresh)
        {
            //被覆盖
            if (view.tileMenu.mIsShowMenu && ToolsEx.isEqualCoord(view.tileMenu.tile.MCoord2, mapTile.MCoord2))
            {
                //为了点击城堡能收取资源
                SingletonEx<Common_SecCtr>.Singleton.view.showBackground(false);
                return;
            }
        }

        // The background is shown while the menu is prepared, and curTile is set before either
        // branch so resTiledDetailInfo can find the tile later.
        SingletonEx<Common_SecCtr>.Singleton.view.showBackground(true);
        view.curTile = mapTile;

        Debug.LogError("showMapTileMenu true:");
        //配表显示
        if (view.tileMenu.isShowWithConfig(mapTile))
        {
            // Config-driven menus are shown at once; otherwise the tile detail is requested, and
            // the menu appears when resTiledDetailInfo handles the reply.
            view.tileMenu.showTileMenu(mapTile);                        //非配表显示，需要显示加载圈
        }
        else
        {
            // For starId 14 tiles that are not ZhangAi, the star id sent is the first entry of the
            // NPC city bean's comma-separated starId, looked up by coordinate; a value of "3,5"
            // would send 3.
            if (mapTile.starId == 14 && mapTile.elementType != TileTypeEnum.ZhangAi)
            {
                var dbean = BeanFactory.getNPCCityInfoByCoord(mapTile.MCoord2);
                string[] starIds = dbean.starId.split(',');
                reqTiledDetailInfo(System.Convert.ToInt32(starIds[0]), mapTile.point);
            }
            else
            {
                reqTiledDetailInfo(mapTile.starId, mapTile.point);
            }
            SingletonEx<Common_SecCtr>.Singleton.view.showBackground(false);
        }
    }

    /// <summary>
    /// 需要更新
    /// 如棋盘正在征领某地，这事结束，棋盘界面又不会自动刷新，所以需要调用
    /// </summary>
    /// <param name="coord"></param>
    public void refreshMapTileMenu(Vector2 coord)
    {
        if (view != null && view.RootObject != null && view.tileMenu != null)
        {
            if (view.tileMenu.mIsShowMenu && ToolsEx.isEqualCoord(view.tileMenu.tile.MCoord2, coord))
            {
                // Passing true skips the same-tile early return, so the open menu is rebuilt with
                // current data.
                showMapTileMenu(view.tileMenu.tile, true);
            }
        }
    }

    /// <summary>
    /// 地图是否在移动状态
    /// </summary>
    /// <returns></returns>
    public bool isMapMoving()
    {
        // Defaults to true while the view is not loaded, so callers treat an unloaded map as
        // moving.
        bool b = true;
        if (isLoadView)
        {
            b = view.mapScroll.IsMoving;
        }
        return b;
    }

    /// <summary>
    /// 地图是否被点击
    /// </summary>
    /// <returns></returns>
    public bool isTouchUI()
    {
        // Also defaults to true while the view is not loaded, so an unloaded map reads as touching
        // UI.
        bool b = true;
        if (isLoadView)
        {
            b = view.mapScroll.isTouchUI;
        }
        return b;
    }

    public void isdisplayMainView(bool isDisplay)
    {
        if (view != null && view.RootObject != null)
        {
            view.isdisplayMainView(isDisplay);
        }
    }
    #endregion
}
/// <summary>
/// Region map model.地图场景MODEL
/// </summary>
public class RegionMapModel
{
    public GameObject um_mapTileGround;

    /// <summary>
    /// 地图构建的基础数据，标识了坐标、类型、
    /// </summary>
    /// <value>The map tiled.</value>
    public TiledModel[] firsttileds;
    public TiledModel[] tileds;

    /// <summary>
    /// 视野范围，围绕主城
    /// </summary>
    /// <value>The view point.</value>
    public ViewPointSD[] viewPoint;

    /// <summary>
    /// 事件集合，行军、
    /// </summary>
    /// <value>The events.</value>
    public EventModelSD[] events
    {
        set
        {
            // Write-only: each assigned event is forwarded to CheckEvent on the controller
            // singleton, and the array itself is not stored.
            foreach (EventModelSD m_evnet in value)
            {
                SingletonEx<RegionMapviewCtr>.Singleton.CheckEvent(m_evnet);
            }
        }

    }
    public System.Collections.Hashtable marchevnets;//行编辑合集
    /// <summary>
    /// Backing Point for CurSeverPoint; the getter returns this same instance, which the
    /// CurServerCoord setter updates in place, so a held reference sees later changes.
    /// </summary>
    private Point curServerPoint = new Point();
    /// <summary>
    /// 当前地图所位于的服务器坐标
    /// </summary>
    public Point CurSeverPoint
    {
        get
        {
            return curServerPoint;
        }
    }

    /// <summary>
    /// Starts at (-100,-100), so isCoordBeyondScreen returns true for any coordinate with
    /// non-negative components until the first wide request sets a real centre.
    /// </summary>
    Vector2 curServerCoord = -Vector2.one * 100;

    /// <summary>
    /// 当前地图所位于的服务器坐标
    /// </summary>
    public Vector2 CurServerCoord
    {
        get
        { return curServerCoord; }
        set
        {
            curServerCoord = value;
            // Keeps the Point copy in step with the vector, truncating toward zero; for example,
            // (12.8,4.2) becomes (12,4).
            curServerPoint.x = (int)curServerCoord.x;
            curServerPoint.y = (int)curServerCoord.y;
        }
    }
    public RegionMapModel()
    {
        // Created in the constructor, so marchevnets is non-null on every new model.
        marchevnets = new System.Collections.Hashtable();
    }
}
