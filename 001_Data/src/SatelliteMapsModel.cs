/*
 * Holds the satellite map state built from one moon map reply: NPC ownership records, union member
 * base points, the player's own tiles, and the flat marker list derived from them. The
 * two-argument constructor fills posDataList once through setPosData, and getMapPos then filters
 * that list by star. The marker list is not rebuilt afterwards, so fresh data needs a new model.
 */
using Message;
using System;
using System.Collections.Generic;
using UnityEngine;
using Data;
using Data.Beans;

public class SatelliteMapsModel{
    public List<NPCBelongInfo> NPCInfoList;
    public List<Point> UnionMemPosList;
    public List<MapTileInfo> ownMapTileList;
    public List<MapPosData> posDataList;

    public SatelliteMapsModel()
    {
        NPCInfoList = new List<NPCBelongInfo>();
        UnionMemPosList = new List<Point>();
        ownMapTileList = new List<MapTileInfo>();
        posDataList = new List<MapPosData>();
    }

    public SatelliteMapsModel(List<NPCBelongInfo> npcList, List<Point> unionMemPosList)
    {
        NPCInfoList = new List<NPCBelongInfo>();
        UnionMemPosList = new List<Point>();
        // Null lists from the reply fall back to the empty lists created above, so setPosData can
        // iterate without checks.
        if (npcList != null)
        {
            NPCInfoList = npcList;
        }
        if (unionMemPosList != null)
        {
            UnionMemPosList = unionMemPosList;
        }
        // The own tiles come from DataMgr, not from the reply, and this is the same list object
        // that DataMgr holds.
        ownMapTileList = SingletonEx<DataMgr>.Singleton.ownMapTileList;
        posDataList = new List<MapPosData>();
        setPosData();
    }
    private void setPosData() {
        var npcList= Data.Containers.GameDataManager.Instance.t_npcCityInfoContainer.getList();
        // NPC cities are compared against the local player's union id. A city held by that union
        // is friend, one held by another union is enemy, and one with no belong record stays
        // neutral.
        var unionId =SingletonEx<DataMgr>.Singleton.user.myUnion.unionId;
        foreach (var bean in npcList)
        {
            var bType = EnumBelongType.neutral;
            var npcBelong= getNPCBelongByCId(bean.t_id);
            if (npcBelong != null)
            {
                bType = (npcBelong.unionId == unionId ? EnumBelongType.friend : EnumBelongType.enemy);
            }

            // The star is the first comma-separated entry of the row's starId; for example, "3,5"
            // gives star 3.
            posDataList.Add(new MapPosData(Convert.ToInt32(bean.starId.split(',')[0]), bean.coordX, bean.coordY, getNPCType(bean), bType,bean));
        }
        foreach (var bean in UnionMemPosList)
        {
            // Union member points become friend-owned friendZjd markers, which getMapPos(0) leaves
            // out.
            posDataList.Add(new MapPosData(bean.starId,bean.x,bean.y,EnumPosType.friendZjd,EnumBelongType.friend));
        }

        // Own tiles are sorted by tile type. The main city and the baolei, bingzhan, fencheng and
        // shaosuo types become mineZjd, res1 to res10 become mineTudi, and any other type gets no
        // marker.
        foreach (var bean in ownMapTileList)
        {
            EnumPosType type = EnumPosType.mineLingdi;
            
            var mapType = bean.getMapTileType();
            
			if (mapType == mapTileType.zhucheng)
				type = EnumPosType.mineZjd;
			else if (
				mapType == mapTileType.baolei ||
				mapType == mapTileType.bingzhan ||
				mapType == mapTileType.fencheng ||
				mapType == mapTileType.shaosuo
			)
				type = EnumPosType.mineZjd;
			else if (
				mapType == mapTileType.res1 ||
				mapType == mapTileType.res2 ||
				mapType == mapTileType.res3 ||
				mapType == mapTileType.res4 ||
				mapType == mapTileType.res5 ||
				mapType == mapTileType.res6 ||
				mapType == mapTileType.res7 ||
				mapType == mapTileType.res8 ||
				mapType == mapTileType.res9 ||
				mapType == mapTileType.res10
			)
				type = EnumPosType.mineTudi;
			else
				continue;
            posDataList.Add(new MapPosData(bean.starId, bean.coord.x, bean.coord.y, type, EnumBelongType.friend));
        }

    }

    /// <summary>
    /// cityType 2 gives xjyqz whatever the level. Otherwise executiveLevel 10, 11 and 12 give cjtk,
    /// zjtk and gjtk, any level above 12 gives ditk, and lower levels keep the cjtk default. For
    /// example, level 9 gives cjtk and level 15 gives ditk.
    /// </summary>
    private EnumPosType getNPCType(t_npcCityInfoBean bean)
    {
        EnumPosType type = EnumPosType.cjtk;
        if (bean.cityType==2)
        {
            type = EnumPosType.xjyqz;
        }
        else if (bean.executiveLevel == 10)
        {
            type = EnumPosType.cjtk;
        }
        else if (bean.executiveLevel == 11)
        {
            type = EnumPosType.zjtk;
        }
        else if (bean.executiveLevel == 12)
        {
            type = EnumPosType.gjtk;
        }
        else if (bean.executiveLevel > 12)
        {
            type = EnumPosType.ditk;
        }
        return type;
    }

    /// <summary>
    /// 获取NPC所属信息
    /// </summary>
    /// <param name="cIds"></param>
    /// <returns></returns>
    private NPCBelongInfo getNPCBelongByCId(int cIds) {
        // A linear scan returns the first record with a matching CId, or null, which setPosData
        // reads as neutral.
        foreach (var vi in NPCInfoList)
        {
            if (vi.CId == cIds)
            {
                return vi;
            }
        }
        return null;
    }
    /// <summary>
    /// 获取某星球上的所有需要显示的据点
    /// </summary>
    /// <param name="starId"></param>
    /// <returns></returns>
    public List<MapPosData> getMapPos(int starId = 0) {
        List<MapPosData> tempList = new List<MapPosData>();
        if (starId == 0)
        {
            foreach (var pos in posDataList)
            {   //不显示敌方城池及个人
                // Kept are every friend marker plus neutral or enemy markers whose type is not
                // cjtk, zjtk or gjtk; friendZjd is dropped even though it is friend. For example,
                // an enemy ditk stays while an enemy gjtk is removed.
                if ((pos.bType == EnumBelongType.friend ||
                    (pos.type != EnumPosType.cjtk &&
                    pos.type != EnumPosType.zjtk &&
                    pos.type != EnumPosType.gjtk)) &&
                    pos.type != EnumPosType.friendZjd)
                {
                    tempList.Add(pos);
                }
               
            }
            return tempList;
        }
        else {
            foreach (var v in posDataList)
            {
                if (v.starId == starId)
                {
                    tempList.Add(v);
                }
            }
        }
        return tempList;
    }
}
