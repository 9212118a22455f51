/*
 * Moves the world map camera through the local position of the view's center object. It can jump
 * there directly, interpolate linearly over a duration, or follow a target's x and z every frame.
 * Update drives both the tween and the follow, and calls RegionMapManager.onScrolling after each
 * move. An active tween takes precedence over following. Update does nothing until MyStart has set
 * the view.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Events;

/// <summary>
/// 世界地图的相机移动: 直接定位, 缓动移动, 跟随目标; 移动后通知地图刷新地块
/// </summary>
public class RegionMapScrollMono : MonoBehaviour
{
    RegionMapview view;
    Transform followTarget;
    bool moving;
    bool touchEnabled = true;
    Vector3 moveFrom;
    Vector3 moveTo;
    float moveDuration;
    float moveTime;
    UnityAction<Vector3> moveEnd;

    public bool IsMoving
    {
        get { return moving; }
    }

    public bool isTouchUI
    {
        get { return !touchEnabled; }
    }

    public void MyStart(RegionMapview view)
    {
        this.view = view;
        Message.City city = SingletonEx<DataMgr>.Singleton.getMainCity();
        // The region manager is initialised with the main city's star id and coordinates and with
        // the view's map camera.
        RegionMapManager.Singleton.init(city.starId, city.coord.x, city.coord.y, view.mapCamera);
    }

    Transform center
    {
        get { return view.uf_CenterObj; }
    }

    public void updateCameraPos(Vector3 pos)
    {
        center.localPosition = pos;
    }

    public void DoCameraMove(Vector3 endPos, float duration, bool enableTouch, UnityAction<Vector3> endAction)
    {
        // Starting from the current position lets a new move replace one in progress without a
        // jump.
        moveFrom = center.localPosition;
        moveTo = endPos;
        moveDuration = duration;
        moveTime = 0;
        moveEnd = endAction;
        touchEnabled = enableTouch;
        moving = true;
        if (duration <= 0)
        {
            // A zero or negative duration finishes inside this call: t is 1, the center jumps to
            // endPos and endAction runs immediately.
            Update();
        }
    }

    public void DoCameraMove_line(Vector3 endPos, float duration, bool enableTouch, UnityAction<Vector3> endAction)
    {
        DoCameraMove(endPos, duration, enableTouch, endAction);
    }

    public void stopCameraMove(bool isForce)
    {
        // Without isForce the move is left to finish. A forced stop leaves the camera where it is,
        // drops the callback and re-enables touch.
        if (moving && isForce)
        {
            moving = false;
            touchEnabled = true;
            moveEnd = null;
        }
    }

    public void setFollowTarget(Transform target)
    {
        followTarget = target;
    }

    public void cleanFollowTarget()
    {
        followTarget = null;
    }

    void Update()
    {
        if (view == null || center == null)
        {
            return;
        }
        if (moving)
        {
            moveTime += Time.deltaTime;
            // Example: with duration 2, after 0.5 s t is 0.25, so the center is a quarter of the
            // way from moveFrom to moveTo.
            float t = moveDuration > 0 ? Mathf.Clamp01(moveTime / moveDuration) : 1;
            updateCameraPos(moveFrom + (moveTo - moveFrom) * t);
            RegionMapManager.Singleton.onScrolling();
            if (t >= 1)
            {
                moving = false;
                touchEnabled = true;
                // The callback is cleared before it runs, so an endAction that starts a new move
                // keeps that move's own callback.
                UnityAction<Vector3> end = moveEnd;
                moveEnd = null;
                if (end != null)
                {
                    end(moveTo);
                }
            }
        }
        else if (followTarget != null)
        {
            Vector3 pos = followTarget.position;
            // Only x and z come from the target's world position; the center keeps its own height.
            updateCameraPos(new Vector3(pos.x, center.localPosition.y, pos.z));
            RegionMapManager.Singleton.onScrolling();
        }
    }
}

/// <summary>
/// 地图配置: 地块尺寸、可视区域的地块行列、地形数据
/// </summary>
public class MapConfigData
{
    public Transform MapLayer;
    public Camera camera;
    public int starId;
    public int linkWidth;
    public int linkHeight;
    public Vector2 MapCoordSize;
    public Vector2 mapTileSize = new Vector2(1, 1);
    public int[] MapTerrainData = new int[0];
    public List<int> unusableTileIds = new List<int>();
    /// <summary>
    /// 地图相机的俯角, 地图上的界面按它倾斜
    /// </summary>
    public float RotateX;

    public Vector2 MapTileSize
    {
        get { return mapTileSize; }
    }

    public int mapTerrainDataLength
    {
        get { return MapTerrainData.Length; }
    }

    /// <summary>
    /// 可视区域 horizontalNum x verticalNum 个地块(含四周留白), 地形取当前地图配置
    /// </summary>
    public void init(int horizontalNum, int verticalNum, Vector4 paddingSize, Transform layer, Camera camera, int starId)
    {
        MapLayer = layer;
        this.camera = camera;
        this.starId = starId;
        RotateX = camera != null ? camera.transform.eulerAngles.x : 0;
        // Padding is added from both sides: horizontal 10 with x 2 and z 4 gives 10 + 6 / 2 = 13.
        linkWidth = horizontalNum + (int)(paddingSize.x + paddingSize.z) / 2;
        linkHeight = verticalNum + (int)(paddingSize.y + paddingSize.w) / 2;
        RockMapConfigList config = RockMapConfigList.Current;
        // Without a current config, the map size and terrain keep their previous values, which
        // start as an empty terrain array.
        if (config != null)
        {
            MapCoordSize = new Vector2(config.width, config.height);
            MapTerrainData = config.terrain;
        }
    }
}
