/*
 * Extension methods that set single axes of a Transform's position, scale and rotation, re-parent
 * with a reset, and map between world, screen and UI-local coordinates. The coordinate helpers
 * chain together. setPosition3DTo2D takes a camera from CommonCtr, and GetLocalPosition projects
 * the world point to the screen with it. GetLocalPosition then maps that point into the parent
 * RectTransform's space through canvasCamera, which setScreenPosition also uses when no camera is
 * given.
 */
using UnityEngine;

/// <summary>
/// Transform 扩展
/// </summary>
public static class TransformExtension
{
    /// <summary>
    /// 节点在屏幕上的位置；cam 为空时用主相机
    /// </summary>
    public static Vector2 screenPosition(this Transform t, Camera cam = null)
    {
        if (cam == null)
        {
            cam = Camera.main;
        }
        // With no camera at all, the world x and y are returned unchanged as a fallback.
        return cam == null ? (Vector2)t.position : (Vector2)cam.WorldToScreenPoint(t.position);
    }

    public static RectTransform rectTransform(this Component comp)
    {
        return comp.transform as RectTransform;
    }

    public static RectTransform rectTransform(this GameObject go)
    {
        return go.transform as RectTransform;
    }

    /// <summary>
    /// 物体上的 CanvasGroup，没有就加上（整体淡入淡出用）
    /// </summary>
    public static CanvasGroup canvasGroup(this Component comp)
    {
        return comp.gameObject.getOrAddComponent<CanvasGroup>();
    }

    /// <summary>
    /// 改变轴心而不移动显示位置
    /// </summary>
    public static void setPivot(this RectTransform rt, Vector2 pivot)
    {
        // Example: a 200x100 rect at scale 1 moved from pivot (0.5,0.5) to (0,0) has delta
        // (-0.5,-0.5), so localPosition shifts by (-100,-50). This cancels the on-screen shift
        // that the pivot change alone would cause.
        Vector2 size = rt.rect.size;
        Vector2 delta = pivot - rt.pivot;
        rt.pivot = pivot;
        rt.localPosition += new Vector3(delta.x * size.x * rt.localScale.x, delta.y * size.y * rt.localScale.y, 0f);
    }

    public static void setLocalX(this Transform t, float x)
    {
        Vector3 pos = t.localPosition;
        pos.x = x;
        t.localPosition = pos;
    }

    public static void setLocalY(this Transform t, float y)
    {
        Vector3 pos = t.localPosition;
        pos.y = y;
        t.localPosition = pos;
    }

    public static void setLocalZ(this Transform t, float z)
    {
        Vector3 pos = t.localPosition;
        pos.z = z;
        t.localPosition = pos;
    }

    public static void translateLocalX(this Transform t, float dx)
    {
        setLocalX(t, t.localPosition.x + dx);
    }

    public static void resetLocalPosition(this Transform t)
    {
        t.localPosition = Vector3.zero;
    }

    public static void setScaleX(this Transform t, float x)
    {
        Vector3 scale = t.localScale;
        scale.x = x;
        t.localScale = scale;
    }

    public static void setScaleY(this Transform t, float y)
    {
        Vector3 scale = t.localScale;
        scale.y = y;
        t.localScale = scale;
    }

    public static void setScaleXY(this Transform t, float x, float y)
    {
        t.localScale = new Vector3(x, y, t.localScale.z);
    }

    public static void setScaleXYZ(this Transform t, float x, float y, float z)
    {
        t.localScale = new Vector3(x, y, z);
    }

    /// <summary>
    /// 本地欧拉角
    /// </summary>
    public static void setLocalRotation(this Transform t, float x, float y, float z)
    {
        t.localEulerAngles = new Vector3(x, y, z);
    }

    public static void setLocalRotationX(this Transform t, float x)
    {
        Vector3 angles = t.localEulerAngles;
        // Values read back from localEulerAngles are Unity's normalized angles, so the untouched
        // axes may return as equivalents such as 350 instead of -10.
        t.localEulerAngles = new Vector3(x, angles.y, angles.z);
    }

    public static void setLocalRotationZ(this Transform t, float z)
    {
        Vector3 angles = t.localEulerAngles;
        t.localEulerAngles = new Vector3(angles.x, angles.y, z);
    }

    public static void setRotationY(this Transform t, float y)
    {
        // Unlike the local setters above, these two read and write world-space euler angles, so
        // the parent's rotation is included.
        Vector3 angles = t.eulerAngles;
        t.eulerAngles = new Vector3(angles.x, y, angles.z);
    }

    public static void setRotationZ(this Transform t, float z)
    {
        Vector3 angles = t.eulerAngles;
        t.eulerAngles = new Vector3(angles.x, angles.y, z);
    }

    /// <summary>
    /// 挂到新的父节点下，位置为 localPos，缩放与旋转复位
    /// </summary>
    public static void ResetParent(this Transform t, Transform parent, Vector3 localPos = default(Vector3))
    {
        // Passing false keeps local values, and the next three lines then overwrite them. The
        // default localPos is the zero vector.
        t.SetParent(parent, false);
        t.localPosition = localPos;
        t.localRotation = Quaternion.identity;
        t.localScale = Vector3.one;
    }

    public static void ResetTransformParent(this Transform t, Transform parent)
    {
        ResetParent(t, parent);
    }

    /// <summary>
    /// 界面节点摆到屏幕上的某点；cam 为空时用所在画布的相机
    /// </summary>
    public static void setScreenPosition(this Transform t, Vector2 screenPos, Camera cam = null)
    {
        Vector2 local;
        // The point is converted into the parent's rect space, so t.parent is expected to be a
        // RectTransform. A null canvas camera is what the Unity call expects for screen-space
        // overlay canvases.
        RectTransformUtility.ScreenPointToLocalPointInRectangle(t.parent as RectTransform, screenPos, cam == null ? canvasCamera(t) : cam, out local);
        // Only x and y change; z keeps its current value.
        t.localPosition = new Vector3(local.x, local.y, t.localPosition.z);
    }

    /// <summary>
    /// cam 看到的世界坐标 worldPos 对应到本节点父节点下的本地坐标
    /// </summary>
    public static Vector3 GetLocalPosition(this Transform t, Vector3 worldPos, Camera cam)
    {
        Vector2 local;
        // Two cameras are involved: cam projects the world point to screen pixels, and the canvas
        // camera maps those pixels into the parent's local space.
        RectTransformUtility.ScreenPointToLocalPointInRectangle(t.parent as RectTransform, cam.WorldToScreenPoint(worldPos), canvasCamera(t), out local);
        return new Vector3(local.x, local.y, 0f);
    }

    /// <summary>
    /// 让界面节点跟随场景中的点（用 camType 相机看）
    /// </summary>
    public static void setPosition3DTo2D(this Transform t, Vector3 worldPos, UICameraEnum camType)
    {
        t.localPosition = GetLocalPosition(t, worldPos, SingletonEx<CommonCtr>.Singleton.GetUICamera(camType));
    }

    static Camera canvasCamera(Transform t)
    {
        // GetComponentInParent also checks t itself, so the nearest Canvas at or above t supplies
        // the camera. With no Canvas, the result is null.
        Canvas canvas = t.GetComponentInParent<Canvas>();
        return canvas == null ? null : canvas.worldCamera;
    }
}
