
/// <summary>
/// 固定文本：语言表 id 与少量直接显示的文字
/// </summary>
public class StrFixedLanguage
{
    /// <summary>
    /// A literal string, not a language id, so no language table lookup applies to it.
    /// </summary>
    public static string gameTip = "抵制不良游戏，拒绝盗版游戏。注意自我保护，谨防受骗上当。适度游戏益脑，沉迷游戏伤身。合理安排时间，享受健康生活。";

    /// <summary>
    /// Literal labels for music, sound effects, picture quality, on, off, high and low, kept as
    /// text rather than as language ids.
    /// </summary>
    public static string lang_xt_yinyue = "音乐";
    public static string lang_xt_yinxiao = "音效";
    public static string lang_xt_huazhi = "画质";
    public static string lang_xt_kaiqi = "开启";
    public static string lang_xt_guanbi = "关闭";
    public static string lang_xt_gao = "高";
    public static string lang_xt_di = "低";

    /// <summary>
    /// Each value equals the number in its name. Following the class summary, these are language
    /// table ids, and callers refer to them by field name instead of writing the number. They are
    /// static fields rather than const, so they are read at runtime, and reassigning one changes
    /// what every later caller looks up.
    /// </summary>
    public static int lang_4066 = 4066;
    public static int lang_4067 = 4067;
    public static int lang_4915 = 4915;
    public static int lang_4924 = 4924;
    public static int lang_4925 = 4925;
    public static int lang_4926 = 4926;
    public static int lang_4927 = 4927;
    public static int lang_4946 = 4946;
    public static int lang_4961 = 4961;
    public static int lang_5046 = 5046;
    public static int lang_5230 = 5230;
    public static int lang_5231 = 5231;
    public static int lang_5571 = 5571;
    public static int lang_5572 = 5572;
    public static int lang_5582 = 5582;
    public static int lang_5893 = 5893;
    public static int lang_5985 = 5985;
    public static int lang_10161 = 10161;
    public static int lang_20017 = 20017;
    public static int lang_20018 = 20018;
    public static int lang_20021 = 20021;
    public static int lang_20024 = 20024;
    public static int lang_20141 = 20141;
    public static int lang_20142 = 20142;
    public static int lang_20143 = 20143;
    public static int lang_20144 = 20144;
    public static int lang_20145 = 20145;
    public static int lang_20146 = 20146;
    public static int lang_20148 = 20148;
    public static int lang_20162 = 20162;
    public static int lang_20163 = 20163;
    public static int lang_20166 = 20166;
    public static int lang_20167 = 20167;
    public static int lang_20168 = 20168;
    public static int lang_20169 = 20169;
    public static int lang_20299 = 20299;
    public static int lang_20300 = 20300;
    public static int lang_20301 = 20301;
    public static int lang_20657 = 20657;
    public static int lang_20658 = 20658;
    public static int lang_30031 = 30031;
    public static int lang_30047 = 30047;
    public static int lang_30053 = 30053;
    public static int lang_30054 = 30054;
    public static int lang_30234 = 30234;
    public static int lang_19801173 = 19801173;
}
