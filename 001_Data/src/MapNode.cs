/*
 * Map grid cell linked to its four neighbours, holding a tile and a coordinate that it pushes to
 * the tile when they differ.
 */
using UnityEngine;


/// <summary>
/// 地图之中的点，采用双向链表的方式
/// </summary>
public class MapNode
{
    public MapNode left;
    public MapNode right;
    public MapNode up;
    public MapNode down;
    public MapTile tile;

    private UnityEngine.Vector2 coord;				//地图坐标
    private UnityEngine.Transform mapMask = null;
    private bool isUpdateTileCoord = false;

    public MapNode()
    {
        
    }

    public bool IsUpdateTileCoord { get{ return isUpdateTileCoord; } }
    public UnityEngine.Vector2 Coord { get { return coord; } set { coord = value; } }

    public void updateTileCoord()
    {
        // Calls UpdateEx only when either axis differs; tile must be set first.
        if (tile.MCoord2.x != Coord.x || tile.MCoord2.y != Coord.y)
            tile.UpdateEx(Coord);
    }
}
