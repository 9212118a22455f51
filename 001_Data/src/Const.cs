
/// <summary>
/// 常量
/// </summary>
public class Const
{
    /// <summary>
    /// The value is the forward slash "/".
    /// </summary>
    public static string backslash = "/";

    public static string marchSoldier = "march_soldier";
    public static string marchUI = "march_ui";

    // 层 / 排序层名
    public static string UIMode = "UIModel";
    public static string UIMap = "UIMap";
    public static string UILayer = "UI";
    public static string UI3D = "UI3D";

    // 行军条图片
    public static string chuzheng_01 = "chuzheng_01";
    public static string chuzheng_02 = "chuzheng_02";
    public static string chuzheng_hong = "chuzheng_hong";
    public static string chuzheng_hong2 = "chuzheng_hong2";
    public static string chuzheng_lan = "chuzheng_lan";
    public static string chuzheng_lan2 = "chuzheng_lan2";

    /// <summary>
    /// Fixed id lists: hero and skill qualities run from 1 to 5, soldier types from 1 to 4 and
    /// skill types from 1 to 3.
    /// </summary>
    public static int[] heroQualitys = { 1, 2, 3, 4, 5 };
    public static int[] soldieTypes = { 1, 2, 3, 4 };
    public static int[] skillQualitys = { 1, 2, 3, 4, 5 };
    public static int[] skillTypes = { 1, 2, 3 };

    // 速度等数值的放大倍数
    public static float NumRadio = 10000f;

    /// <summary>
    /// Stored as a string, starting at "-1".
    /// </summary>
    public static string DebugRoundIndex = "-1";
}
