/*
 * Finds a tile for an occupy task and centres the map on it with its tile menu, then pops
 * TaskView. Both showTip overloads turn coordinates around the main city into
 * TaskToshowMenuTipModel entries and drop those without land config. They then look for a resource
 * tile that neither the player nor the player's union holds and that is not the end point of one
 * of the player's marches. The linkId form also matches the tile level to linkId % 100 and prefers
 * a candidate next to a tile the player's side holds. TaskToshowMenuTipModel resolves position,
 * tile info and land config, and its Comparer orders by level.
 */
using Data.Beans;
using System;
using System.Collections.Generic;
using Message;
using UnityEngine;
//点击的时候  对斩杀任务的操作
public class TaskToshowZhanLinMenuTip : SingletonBase<TaskToshowZhanLinMenuTip>
{
    //本次点击的位置 如果
    public Point curSelectPo = new Point();
    /// <summary>
    /// Both overloads set this to true, and nothing in this class sets it back.
    /// </summary>
    public bool isSHowZhangling;
    //从上到右数据集合
    List<TaskToshowMenuTipModel> targetdataList = new List<TaskToshowMenuTipModel>();
    public void showTip()
    {
        this.isSHowZhangling = true;
        //获得本周数据列表 这个数据列表来自多个协议 有区域地图的坐标信息 --地图tileinfo数据。精细地图mapbuildinfo建筑数据。和万里地图背景数据
        List<Vector2> firstRing = ToolsEx.getOutRing(SingletonEx<DataMgr>.Singleton.getMainCity().coord, 2);

        List<TaskToshowMenuTipModel> vList = new List<TaskToshowMenuTipModel>();
        //默认是地图中心位置 如果没有满足的位置 就还是在中心位置显示menu
        Vector2 sp = new Vector2(SingletonEx<DataMgr>.Singleton.getMainCity().coord.x, SingletonEx<DataMgr>.Singleton.getMainCity().coord.y);
        foreach (Vector2 pos in firstRing)
        {
            TaskToshowMenuTipModel model = new TaskToshowMenuTipModel(pos);
            if (model.bean == null)
            {
                continue;
            }
            vList.Add(model);
        }

        //1 2 3要先后显示
        //排序
        vList.Sort(TaskToshowMenuTipModel.Comparer);

        //遍历等级最低的
        List<MarchEvtModel> marchs = SingletonEx<DataMgr>.Singleton.getMyMarchEvents();
        foreach (TaskToshowMenuTipModel model in vList)
        {
            TileTypeEnum type = RegionMapManager.Singleton.GetMapElementTypeById(model.bean.t_id);
            //地块 可以切换到其他类型
            if (type != TileTypeEnum.res)
            {
                continue;
            }
            //属于自己的地块不去打
            long unionId = -1, supId = -1, playerId = -1;
            if (model.info != null)
            {
                unionId = model.info.unionId;
                supId = model.info.supUnionId;
                playerId = model.info.playerId;
            }
            long curUnionId = SingletonEx<DataMgr>.Singleton.user.myUnion.unionId;
            long curplayerId = SingletonEx<DataMgr>.Singleton.user.userId;
            // The tile is skipped if the player owns it, or if its union or parent union is the
            // player's union. The curUnionId > 0 guard keeps a player with no union from matching
            // tiles on an id of 0 or -1.
            if (curplayerId == playerId || ((unionId == curUnionId || supId == curUnionId) && curUnionId > 0))
            {
                continue;
            }

            // A tile that is the end point of any of the player's marches is skipped, since a
            // march is already heading there.
            if (marchs.Count > 0)
            {
                bool curIsZhanling = false;
                for (int i = 0; i < marchs.Count; i++)
                {
                    MarchEvtModel t = marchs[i];
                    if (t.evtSD.endPoint.pointToVec2() == model.pos)
                    {
                        curIsZhanling = true;
                        break;
                    }
                }
                //如果正在占领 就不能打了

                if (curIsZhanling)
                {
                    continue;
                }

            }


            // The first qualifying tile wins; if none qualifies, sp stays at the main city
            // coordinate.
            sp = model.pos;
            break;
        }
        RegionMapManager.Singleton.toPositionToCoordinateAndShowTileMenu(sp, null);
        SingletonTemplate<UIMgr>.Singleton.PopView<TaskView>(false, null);
    }
    public void showTip(int linkId)
    {
        this.isSHowZhangling = true;
        //获得本周数据列表 这个数据列表来自多个协议 有区域地图的坐标信息 --地图tileinfo数据。精细地图mapbuildinfo建筑数据。和万里地图背景数据
        List<Vector2> firstRing = ToolsEx.getAllOutRing(SingletonEx<DataMgr>.Singleton.getMainCity().coord, 9);

        List<TaskToshowMenuTipModel> vList = new List<TaskToshowMenuTipModel>();
        //默认是地图中心位置 如果没有满足的位置 就还是在中心位置显示menu
        Vector2 sp = new Vector2(SingletonEx<DataMgr>.Singleton.getMainCity().coord.x, SingletonEx<DataMgr>.Singleton.getMainCity().coord.y);
        // Records whether sp has already been moved to a fallback candidate, so only the first
        // qualifying tile sets it.
        bool isSuccCenter = false;//设置到中心位置
        foreach (Vector2 pos in firstRing)
        {
            TaskToshowMenuTipModel model = new TaskToshowMenuTipModel(pos);
            if (model.bean == null)
            {
                continue;
            }
            vList.Add(model);
        }
        //能攻打的
        bool isKillover = false;

        List<MarchEvtModel> marchs = SingletonEx<DataMgr>.Singleton.getMyMarchEvents();
        // This list is not sorted, so candidates are scanned in the order ToolsEx returned their
        // coordinates.
        for (int i = 0; i < vList.Count; i++)
        {
            //地块中的元素
            TaskToshowMenuTipModel first = vList[i];
            TileTypeEnum type = RegionMapManager.Singleton.GetMapElementTypeById(first.bean.t_id);
            //地块 可以切换到其他类型
            if (type != TileTypeEnum.res)
            {
                continue;
            }

            if ((first.pos == new Vector2(973, 1319)))
            {
                Debug.LogError("");
            }
            // The level comes from the last two digits of linkId: 10503 % 100 gives level 3.
            if (first.bean.level != linkId % 100)
            {

                continue;
            }
            //属于自己的地块不去打
            long unionId = -1, supId = -1, playerId = -1;
            if (first.info != null)
            {
                unionId = first.info.unionId;
                supId = first.info.supUnionId;
                playerId = first.info.playerId;
            }
            long curUnionId = SingletonEx<DataMgr>.Singleton.user.myUnion.unionId;
            long curplayerId = SingletonEx<DataMgr>.Singleton.user.userId;
            if (curplayerId == playerId || ((unionId == curUnionId || supId == curUnionId) && curUnionId > 0))
            {
                continue;
            }



            bool curIsZhanling = false;
            for (int x = 0; x < marchs.Count; x++)
            {
                MarchEvtModel t = marchs[x];
                if (t.evtSD.endPoint.pointToVec2() == first.pos)
                {
                    curIsZhanling = true;
                    break;
                }
            }
            //如果正在占领 就不能打了
            if (curIsZhanling)
            {
                continue;
            }
            // The first candidate that passes every check becomes sp even if no neighbour match is
            // found, so the result improves on the main city fallback.
            if (!isSuccCenter)
            {
                isSuccCenter = true;
                sp = first.pos;
            }
            //--------------------------level等级一样的话 查几x 个
            curSelectPo.x = (int)first.pos.x;
            curSelectPo.y = (int)first.pos.y;
            //获得本周数据列表 这个数据列表来自多个协议 有区域地图的坐标信息 --地图tileinfo数据。精细地图mapbuildinfo建筑数据。和万里地图背景数据
            List<Vector2> fourRing = ToolsEx.getOutRing(curSelectPo, 1);
            targetdataList.Clear();
            foreach (Vector2 pos in fourRing)
            {
                TaskToshowMenuTipModel zModel = new TaskToshowMenuTipModel(pos);
                if (zModel.bean == null)
                {
                    continue;
                }
                // When a neighbour has no info, the owner ids carry over from the candidate, which
                // already failed the ownership test, so such a neighbour never counts as held.
                if (zModel.info != null)
                {
                    unionId = zModel.info.unionId;
                    supId = zModel.info.supUnionId;
                    playerId = zModel.info.playerId;
                }
                //优先打自己的
                if (curplayerId == playerId || ((unionId == curUnionId || supId == curUnionId) && curUnionId > 0))
                {
                    //是自己联盟的  存起来默认用最低等级的--ok 就一个

                    if (first.info != null && (first.info.playerId != curplayerId))
                    {

                        break;
                    }
                    // isKillover then ends the outer scan with sp on this candidate.
                    sp = first.pos;
                    isKillover = true;
                    break;
                }
            }
            if (isKillover)
            {
                break;
            }




        }

        RegionMapManager.Singleton.toPositionToCoordinateAndShowTileMenu(sp, null);
        SingletonTemplate<UIMgr>.Singleton.PopView<TaskView>(false, null);
    }
}
public class TaskToshowMenuTipModel
{
    public Vector2 pos;
    public MapTileInfo info;
    public t_landNameBean bean;

    /// <summary>
    /// Tiles with loaded info take their land config from elementType; otherwise the config is
    /// looked up by coordinate through RegionMapManager.
    /// </summary>
    public TaskToshowMenuTipModel(Vector2 pos)
    {
        this.pos = pos;
        //获得数据 用于判断 要不要显示 地块属性
        info = SingletonEx<DataMgr>.Singleton.getMapInfo(0, (int)pos.x, (int)pos.y);
        if (info != null)
        {
            bean = BeanFactory.getLandNameBeanById(info.elementType);
        }
        else
        {
            bean = RegionMapManager.Singleton.getLandNameBeanByCoord(pos);
        }
    }
    /// <summary>
    /// A null info leaves pos at zero and bean null, so callers that check bean drop the entry.
    /// </summary>
    public TaskToshowMenuTipModel(MapTileInfo info)
    {
        this.info = info;
        if (info != null)
        {
            pos = info.coord.pointToVec2();
            bean = BeanFactory.getLandNameBeanById(info.elementType);
        }

    }
    //conplay 小于0， 前面小  大于0 前面大
    public static int Comparer(TaskToshowMenuTipModel a, TaskToshowMenuTipModel b)
    {
        if (a.bean == null && b.bean == null)
        {
            return 0;
        }
        else if (a.bean != null && b.bean == null)
        {
            return -1;
        }
        else if (a.bean == null && b.bean != null)
        {
            return 1;
        }
        else if (a.bean.level < b.bean.level)
        {
            return -1;
        }
        else if (a.bean.level > b.bean.level)
        {
            return 1;
        }
        return 0;
    }
}
