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
}
