/*
 * Picks a map tile to jump to for a task and shows its tile menu. It builds models from the
 * player's own tiles that have land config and sorts them by level. It then takes the first
 * resource tile. For fangqi the order is lowest level first, and tiles with a pending dismantle or
 * give-up event are skipped. Other types start from the highest level. If no tile qualifies, the
 * main city coordinate is used, and TaskView is popped after the map moves.
 */
using System;
using System.Collections.Generic;
using Message;
using UnityEngine;
//点击的时候  对斩杀任务的操作
public class TaskToShowSomeMenuTip : SingletonBase<TaskToShowSomeMenuTip>
{

    public EnmuMenuTip type;


    public void showTip(EnmuMenuTip type)
    {
        this.type = type;
        List<TaskToshowMenuTipModel> vList = new List<TaskToshowMenuTipModel>();
        //默认是地图中心位置 如果没有满足的位置 就还是在中心位置显示menu
        City info = SingletonEx<DataMgr>.Singleton.getMainCity();

        Vector2 sp = new Vector2(info.coord.x, info.coord.y);

        List<MapTileInfo> values = SingletonEx<DataMgr>.Singleton.ownMapTileList;
        foreach (MapTileInfo tileinfo in values)
        {
            TaskToshowMenuTipModel model = new TaskToshowMenuTipModel(tileinfo);
            //没有相关的地块
            if (model.bean == null)
            {
                continue;
            }
            vList.Add(model);
        }
     //放弃
        vList.Sort(TaskToshowMenuTipModel.Comparer);
        if (this.type != EnmuMenuTip.fangqi)
        {
            vList.Reverse();
        }
       

        foreach (TaskToshowMenuTipModel model in vList)
        {
            TileTypeEnum tileType = RegionMapManager.Singleton.GetMapElementTypeById(model.bean.t_id);
            //地块 可以切换到其他类型
            if (tileType != TileTypeEnum.res)
            {
                continue;
            }
            //显示未完成的模块
            //放弃
            if(this.type == EnmuMenuTip.fangqi)
            {
                MapBuildEvent evtSd = SingletonEx<DataMgr>.Singleton.getMapBuildEvt(model.info.starId, model.info.coord);
                // letter becomes true when the tile already has a dismantle or give-up build
                // event, so that tile is not offered again.
                bool letter = false;
                if (evtSd != null)
                {
                    letter = evtSd.type == Message.MapBuildEvtType.dismantle ||
                             evtSd.type == Message.MapBuildEvtType.giveUp;
                }
                if (letter)
                {
                    continue;
                }
                //否则坐标就是这个坐标
              
            }

            // The first tile that passes every check wins; otherwise sp keeps the main city
            // coordinate.
            sp = model.pos;
            break;

        }

        RegionMapManager.Singleton.toPositionToCoordinateAndShowTileMenu(sp, null);
        SingletonTemplate<UIMgr>.Singleton.PopView<TaskView>(false, null);
    }

}

/// <summary>
/// shuxin and caiji share the value 2, so any comparison by value treats them as the same.
/// </summary>
public enum EnmuMenuTip
{
    //放弃地块的菜单 显示
    fangqi = 1,
    //做书信任务
    shuxin = 2,
    invalid = 0,
    caiji = 2,
    yanxi = 3,

}
