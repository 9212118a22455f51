/*
 * Declares four attributes that can be placed only on fields and that carry UI binding data. The
 * data is either a relative path with an init flag, a path with an init state and an active flag,
 * or nothing at all.
 */
using System;

/// <summary>
/// 界面字段按相对路径绑定到界面里的物体
/// </summary>
[AttributeUsage(AttributeTargets.Field)]
public class AutoGoPropertyAttribute : Attribute
{
    public string relaPath;
    /// <summary>
    /// Defaults to true when the attribute usage doesn't set it.
    /// </summary>
    public bool hasInit = true;
}

/// <summary>
/// 界面字段按字段名(去掉 ui_)绑定到同名物体
/// </summary>
[AttributeUsage(AttributeTargets.Field)]
public class ComponetSetAttribute : Attribute
{
}

/// <summary>
/// 组件字段按字段名绑定到同名物体
/// </summary>
[AttributeUsage(AttributeTargets.Field)]
public class AutoSetAttributeAttribute : Attribute
{
}

/// <summary>
/// 组件字段按路径绑定
/// </summary>
[AttributeUsage(AttributeTargets.Field)]
public class AutoBindAttribute : Attribute
{
    public enum InitState
    {
        NotInit = 0,
        Init = 1,
    }

    public string path;
    public InitState initState;
    public bool isActive;

    /// <summary>
    /// All three values must be supplied; the constructor has no defaults.
    /// </summary>
    public AutoBindAttribute(string path, InitState initState, bool isActive)
    {
        this.path = path;
        this.initState = initState;
        this.isActive = isActive;
    }
}
