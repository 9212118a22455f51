/*
 * Keeps one map tile in step with the shared game data. UpdateEx moves it to a coordinate, and
 * refresh then looks up the star id, the server tile record and the terrain type, and repositions
 * the transform. The same refresh attaches or releases three overlays: the event display for
 * marches and building, the personal and union mark, and the name tag. Each overlay is borrowed
 * from RegionMapManager and handed back to it. Ownership and battle state are read on demand from
 * DataSd and the current user in DataMgr, so they change as soon as refresh installs a new record.
 * A click hands the tile to RegionMapviewCtr to open its menu.
 */
using System.Collections.Generic;
using UnityEngine;
using Message;

/// <summary>
/// 地图上的一个地块: 坐标, 地形, 服务器数据, 以及挂在它上面的行军事件、信息标签、标记
/// </summary>
public class MapTile : MonoBehaviour, UnityEngine.EventSystems.IPointerClickHandler
{
    /// <summary>
    /// 免战状态
    /// </summary>
    public class AvoidBattleStatus
    {
        public long endTime;
    }

    public MapNode node;
    public GameObject uf_ground;
    public bool isFixedView;
    public Vector2 MCoord2;
    public int starId;
    public int ElementTypeId;
    /// <summary>
    /// Stays invalid until refresh resolves it from ElementTypeId.
    /// </summary>
    public TileTypeEnum elementType = TileTypeEnum.invalid;
    /// <summary>
    /// Server record for this coordinate, or null when DataMgr has none; a null record makes the
    /// tile count as unowned nature land.
    /// </summary>
    public MapTileInfo DataSd;
    public ResTiledDetailInfo DataDetailSD;
    /// <summary>
    /// Null means no truce; isAvoidBattle also needs endTime to still be in the future.
    /// </summary>
    public AvoidBattleStatus avoidBattleStatus;
    public MapTileEvtComp tileEvtComp;

    /// <summary>
    /// Each overlay is null while not shown; a non-null one is held by this tile and goes back to
    /// RegionMapManager when it is hidden.
    /// </summary>
    MapTileInfoTag infoTag;
    MapandUnionMarkCom markCom;
    /// <summary>
    /// Last visibility asked of ShowInfoTag; refresh applies it again so the tag follows ownership
    /// at a new coordinate.
    /// </summary>
    bool infoTagShow = true;

    /// <summary>
    /// Parents the ground object under the view's tile root with worldPositionStays false, so its
    /// local transform is kept; without a view it is left unparented but is still activated.
    /// </summary>
    public void DoStart(GameObject go)
    {
        uf_ground = go;
        RegionMapview view = SingletonEx<RegionMapviewCtr>.Singleton.view;
        if (view != null && view.uf_tile3D != null)
        {
            go.transform.SetParent(view.uf_tile3D, false);
        }
        go.SetActive(true);
    }

    public Point point
    {
        get
        {
            // Casting truncates, so MCoord2 (12.7, 3.2) gives point (12, 3).
            Point p = new Point();
            p.x = (int)MCoord2.x;
            p.y = (int)MCoord2.y;
            return p;
        }
    }

    public Vector3 position
    {
        get { return RegionMapManager.CoordToWorldPos(MCoord2); }
    }

    /// <summary>
    /// 所属城市的中心坐标(非城市地块即自身坐标)
    /// </summary>
    public Vector2 MCityCoord
    {
        get
        {
            // Only tiles classed as around a city resolve to the city centre, and only when
            // DataMgr finds that city; any other tile, or a lookup miss, returns the tile's own
            // coordinate.
            if (DataSd != null && DataSd.coord != null && RegionMapManager.Singleton.getCityTileType(ElementTypeId) == EnumCityTileType.around)
            {
                City city = SingletonEx<DataMgr>.Singleton.getStarCityByCoord(starId, MCoord2);
                if (city != null)
                {
                    return new Vector2(city.coord.x, city.coord.y);
                }
            }
            return MCoord2;
        }
    }

    /// <summary>
    /// 移到新坐标: 取该坐标的地形和服务器数据并刷新显示
    /// </summary>
    public void UpdateEx(Vector2 coord)
    {
        MCoord2 = coord;
        // refresh does not reload DataDetailSD, so it is cleared here rather than left describing
        // the previous coordinate.
        DataDetailSD = null;
        refresh();
    }

    public void updateCoordForView(Vector2 coord)
    {
        UpdateEx(coord);
    }

    public void refresh()
    {
        // starId must be set first, because the server record, march events, build event and marks
        // are all looked up by starId plus MCoord2.
        starId = RegionMapManager.Singleton.getStarIdByCoord(MCoord2);
        DataSd = SingletonEx<DataMgr>.Singleton.getMapInfo(starId, MCoord2);
        // Server data wins over the static terrain id; with no record the tile shows the map's own
        // element.
        ElementTypeId = DataSd != null ? DataSd.elementType : RegionMapManager.Singleton.getTileId(MCoord2);
        elementType = RegionMapManager.Singleton.GetMapElementTypeById(ElementTypeId);
        gameObject.name = MCoord2.x + "_" + MCoord2.y;
        transform.localPosition = position;
        refreshTileEvt();
        updateMapandUnionMark();
        // Occupation may have changed with the new DataSd, so the remembered tag setting is
        // applied again.
        ShowInfoTag(infoTagShow);
    }

    public EnumMapTileBelongType Belong
    {
        get
        {
            // Order matters. No record, or no owner, gives nature; then come the user's own tiles;
            // then the user's union, matched on unionId or supUnionId; only after that does the
            // union relation pick friend, enemy or peace. Example: playerId 0 and unionId 5, with
            // the user in union 5, gives union. Without a union myUnionId is 0, so that step is
            // skipped.
            if (DataSd == null || (DataSd.playerId <= 0 && DataSd.unionId <= 0))
            {
                return EnumMapTileBelongType.nature;
            }
            UserModel user = SingletonEx<DataMgr>.Singleton.user;
            if (DataSd.playerId == user.userId)
            {
                return EnumMapTileBelongType.own;
            }
            long myUnionId = user.myUnion != null ? user.myUnion.unionId : 0;
            if (myUnionId > 0 && (DataSd.unionId == myUnionId || DataSd.supUnionId == myUnionId))
            {
                return EnumMapTileBelongType.union;
            }
            switch (SingletonEx<DataMgr>.Singleton.getUnionRelation(DataSd.unionId))
            {
                case UnionRelationType.good:
                    return EnumMapTileBelongType.friend;
                case UnionRelationType.bad:
                    return EnumMapTileBelongType.enemy;
            }
            return EnumMapTileBelongType.peace;
        }
    }

    public bool IsOccupied
    {
        get { return DataSd != null && (DataSd.playerId > 0 || DataSd.unionId > 0); }
    }

    public bool IsOccupySelf
    {
        get { return Belong == EnumMapTileBelongType.own; }
    }

    public bool IsOccupiedByMyUnion
    {
        get { return Belong == EnumMapTileBelongType.union; }
    }

    public bool isBelongMyCity
    {
        get { return SingletonEx<DataMgr>.Singleton.isMyCity(MCityCoord); }
    }

    public bool isAvoidBattle
    {
        // The truce counts only while ToolsEx reports time left before endTime.
        get { return avoidBattleStatus != null && ToolsEx.getRemainTime(avoidBattleStatus.endTime) > 0; }
    }

    /// <summary>
    /// 该地块所属联盟是否在宣战或交战中
    /// </summary>
    public bool isInUnionBattle
    {
        get
        {
            if (DataSd == null || DataSd.unionId <= 0)
            {
                return false;
            }
            bool declare;
            // A union counts as at war only when declareUnionIds holds it with the value true; a
            // missing or false entry gives false.
            return RegionMapManager.Singleton.declareUnionIds.TryGetValue(DataSd.unionId, out declare) && declare;
        }
    }

    public bool isVisible()
    {
        // Both conditions are needed: an object active in the hierarchy and a coordinate inside
        // the screen.
        return gameObject.activeInHierarchy && !RegionMapManager.Singleton.isCoordBeyondScreen(MCoord2);
    }

    /// <summary>
    /// 地块名字: 建筑名, 否则地形名; withCoord 时带坐标
    /// </summary>
    public string getTileNameByTile(bool withCoord)
    {
        // Uses the building name first, then the land name for the coordinate, else the empty
        // string. With coordinates, a name Fort at (12.7, 34) becomes Fort(12,34), and an unnamed
        // tile gives just (12,34).
        string name = DataSd != null && !string.IsNullOrEmpty(DataSd.buildingName) ? DataSd.buildingName : string.Empty;
        if (string.IsNullOrEmpty(name))
        {
            Data.Beans.t_landNameBean land = RegionMapManager.Singleton.getLandNameBeanByCoord(MCoord2);
            name = land != null ? land.name : string.Empty;
        }
        return withCoord ? name + "(" + (int)MCoord2.x + "," + (int)MCoord2.y + ")" : name;
    }

    public string getTileMarkNameByTile(bool withCoord)
    {
        return getTileNameByTile(withCoord);
    }

    /// <summary>
    /// 刷新地块上的行军和建造事件显示
    /// </summary>
    public void refreshTileEvt()
    {
        List<MarchEvtModel> evts = SingletonEx<DataMgr>.Singleton.getMarchEventsByCoord(starId, MCoord2);
        MapBuildEvent buildEvt = SingletonEx<DataMgr>.Singleton.getMapBuildEvt(starId, MCoord2);
        // With no march event and no build event, the display goes back to RegionMapManager and is
        // dropped, so an idle tile holds none.
        if ((evts == null || evts.Count == 0) && buildEvt == null)
        {
            if (tileEvtComp != null)
            {
                RegionMapManager.Singleton.pushTileEvtComp(tileEvtComp);
                tileEvtComp = null;
            }
            return;
        }
        if (tileEvtComp == null)
        {
            tileEvtComp = RegionMapManager.Singleton.popTileEvtComp();
        }
        // Events are passed as an array that is empty when the list is null, so updateData never
        // receives a null array.
        tileEvtComp.updateData(this, evts != null ? evts.ToArray() : new MarchEvtModel[0], buildEvt);
    }

    /// <summary>
    /// The march, random and trade updates all run the same full event refresh.
    /// </summary>
    public void updateDestinationFlagByMarchEvt()
    {
        refreshTileEvt();
    }

    public void updateRandomEvt()
    {
        refreshTileEvt();
    }

    public void updateTradeEvt()
    {
        refreshTileEvt();
    }

    /// <summary>
    /// 刷新地块上的个人标记和联盟标记
    /// </summary>
    public void updateMapandUnionMark()
    {
        MapMark mark = SingletonEx<DataMgr>.Singleton.getUserMapMarkByCoord(starId, MCoord2);
        UnionMarkInfo unionMark = SingletonEx<DataMgr>.Singleton.getUnionMark(starId, (int)MCoord2.x, (int)MCoord2.y);
        // Released when neither mark exists, which lets MapandUnionMarkCom.updateData assume that
        // at least one of the two is non-null.
        if (mark == null && unionMark == null)
        {
            if (markCom != null)
            {
                RegionMapManager.Singleton.pushMapandUnionMarkCom(markCom);
                markCom = null;
            }
            return;
        }
        if (markCom == null)
        {
            markCom = RegionMapManager.Singleton.popMapandUnionMarkCom();
        }
        markCom.updateData(this, mark, unionMark);
    }

    /// <summary>
    /// 显示或隐藏地块信息标签(有名字的地块才显示)
    /// </summary>
    public void ShowInfoTag(bool isShow)
    {
        infoTagShow = isShow;
        // Even when isShow is true, the tag appears only on occupied tiles; the request is still
        // remembered.
        bool show = isShow && IsOccupied;
        if (!show)
        {
            if (infoTag != null)
            {
                RegionMapManager.Singleton.pushTileInfoTag(infoTag);
                infoTag = null;
            }
            return;
        }
        if (infoTag == null)
        {
            infoTag = RegionMapManager.Singleton.popTileInfoTag();
        }
        infoTag.updateData(this);
    }

    /// <summary>
    /// 点击地块: 打开地块菜单
    /// </summary>
    public void OnPointerClick(UnityEngine.EventSystems.PointerEventData eventData)
    {
        SingletonEx<RegionMapviewCtr>.Singleton.showMapTileMenu(this);
    }

    public void ShowInfoTagWithSetting()
    {
        // Reads the saved setting, which defaults to 1; any stored value other than 1 hides the
        // tag.
        ShowInfoTag(LocalPlayerPrefs.GetInt("ShowTileInfoTag", 1) == 1);
    }
}
