using UnityEngine;

/// <summary>
/// 界面组件工具
/// </summary>
public static class ZUIViewTools
{
    /// <summary>
    /// 把 com 的 ui_ 字段(及带绑定标记的字段)绑定到 go 下同名的物体
    /// </summary>
    public static void GetUIComponent(object com, GameObject go)
    {
        UIView.BindFields(com, go);
    }

    /// <summary>
    /// 物体上绑定的 ComponentEx, 没有时为 null
    /// </summary>
    public static IComponentEx getComponentEx(this GameObject go)
    {
        ComponentEx com;
        ComponentEx.boundComponents.TryGetValue(go, out com);
        return com;
    }
}
