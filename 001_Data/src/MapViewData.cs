using UnityEngine;

/// <summary>
/// 地图视野点: 以 position 为中心, 半径 r 内可见
/// </summary>
public class ViewPointSD
{
    public Vector2 position;
    public int r;
}

/// <summary>
/// 地图构建的地块数据
/// </summary>
public class TiledModel
{
}

/// <summary>
/// 地图上的事件(行军等)
/// </summary>
public class EventModelSD
{
}

/// <summary>
/// 请求地图区域的服务器应答
/// </summary>
public class sc_getAreaMap
{
}

/// <summary>
/// 延时执行
/// </summary>
public static class DelayAction
{
    public static long delayCall(float delay, UnityEngine.Events.UnityAction action)
    {
        return CoroutineManager.Singleton.delayedCall(delay, action);
    }
}

/// <summary>
/// 地表: 跟着地图中心坐标移动
/// </summary>
public class MapTileGroundComp : ComponentEx
{
    public void Update()
    {
        Vector2 center = RegionMapManager.Singleton.RecordCenterCoord;
        gameObject.transform.localPosition = RegionMapManager.CoordToWorldPos(new Vector2((int)center.x, (int)center.y));
    }
}
