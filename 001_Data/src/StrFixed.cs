
/// <summary>
/// 固定的资源名、层名、后缀
/// </summary>
public class StrFixed
{
    /// <summary>
    /// These are static fields rather than const, so they are read at runtime and a reassignment
    /// affects every later caller.
    /// </summary>
    public static string GetAfterAB = ".assetbundle";
    public static string Layer_air_collider = "air_collider";
    public static string Shader_Custom_Unlit_RimLight = "Custom/Unlit/RimLight";
    public static string Fixed_animationlist = "animationlist";
    public static string Fixed_Camera_scene_start = "Camera_scene_start";

    /// <summary>
    /// 资源名补上 assetbundle 后缀（已有则不再添加）
    /// </summary>
    public static string Add_After_assetbundle(string name)
    {
        // The check is case-sensitive, so "a.AssetBundle" gets the suffix added again; Res
        // lowercases names before calling this.
        if (name.EndsWith(GetAfterAB))
        {
            return name;
        }
        return name + GetAfterAB;
    }
}
