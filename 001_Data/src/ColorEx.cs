/*
 * Holds shared UI colors as statics that init fills from hex strings. Until init runs, they stay
 * at the default color with all channels zero, which is transparent black.
 */
using UnityEngine;

/// <summary>
/// 界面常用颜色
/// </summary>
public class ColorEx : SingletonTemplate<ColorEx>
{
    public static Color blueNormal;
    public static Color buleTextNormal;
    public static Color redNormal;
    public static Color redReport;
    public static Color yellowNormal;
    public static Color orangeNormal;
    public static Color greenNormal;
    public static Color grayNormal;

    public void init()
    {
        blueNormal = fromHex("5EC8FF");
        buleTextNormal = fromHex("8DB6D9");
        redNormal = fromHex("FF4E4E");
        redReport = fromHex("FF6A5E");
        yellowNormal = fromHex("FFD34E");
        orangeNormal = fromHex("FF9C2A");
        greenNormal = fromHex("5EE06A");
        grayNormal = fromHex("8C8C8C");
    }

    static Color fromHex(string hex)
    {
        // The six hex digits are read as RGB with full alpha; for example, "FF0080" gives r 1, g 0
        // and b 128/255 ≈ 0.502.
        int v = System.Convert.ToInt32(hex, 16);
        return new Color(((v >> 16) & 0xFF) / 255f, ((v >> 8) & 0xFF) / 255f, (v & 0xFF) / 255f, 1f);
    }
}
