/*
 * Lowers the full-screen resolution to at most 720 pixels high and keeps the aspect ratio. Screens
 * 720 pixels high or less are left unchanged.
 */
using UnityEngine;

/// <summary>
/// 按设备调整渲染分辨率
/// </summary>
public class DeviceDetector
{
    const int maxHeight = 720;

    /// <summary>
    /// 屏幕过高时按比例降到 maxHeight 以内
    /// </summary>
    public static void adjustResolution()
    {
        int width = Screen.width;
        int height = Screen.height;
        if (height <= maxHeight)
        {
            return;
        }
        // The width is scaled by the same ratio using integer division. For example, 2400x1080
        // becomes 2400*720/1080 = 1600 by 720, in full screen.
        Screen.SetResolution(width * maxHeight / height, maxHeight, true);
    }
}
