/*
 * Widens a RectTransform to match a wider screen's aspect, keeping its height; a narrower or equal
 * screen leaves it unchanged.
 */
using UnityEngine;

/// <summary>
/// 背景适配屏幕：屏幕比界面更宽时按比例拉宽
/// </summary>
public class ZUIFixScreen
{
    public static void init(Component target)
    {
        RectTransform rt = target.transform as RectTransform;
        if (rt == null || rt.sizeDelta.y <= 0 || Screen.height <= 0)
        {
            return;
        }
        float rectAspect = rt.sizeDelta.x / rt.sizeDelta.y;
        float screenAspect = (float)Screen.width / Screen.height;
        if (screenAspect > rectAspect)
        {
            // With a 1280x720 rect on a 2340x1080 screen, 2.1667 > 1.7778, so the width becomes
            // 720*2.1667 = 1560.
            rt.sizeDelta = new Vector2(rt.sizeDelta.y * screenAspect, rt.sizeDelta.y);
        }
    }
}
