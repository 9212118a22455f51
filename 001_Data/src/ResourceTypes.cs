/// <summary>
/// 资源类型
/// </summary>
public static class ResourceTypes
{
    public const string invalid = "";
    /// <summary>
    /// Being const, each string is copied into calling code at compile time, so a change here takes
    /// effect only in assemblies rebuilt against it.
    /// </summary>
    public const string Scene = "GAMEOBJECT_SCENE";
    public const string Character = "GAMEOBJECT_CHARACTER";
    public const string Effect = "GAMEOBJECT_EFFECT";
    public const string AnimatorCtrl = "AnimatorCtrl";
    public const string UIWindow = "GAMEOBJECT_UIWINDOW";
    public const string Audio = "OBJECT_AUDIO";
    public const string Matrial = "OBJECT_MATRIAL";
    public const string AloneImage = "GAMEOBJECT_ALONE_IMAGE";
    public const string Alone = "GAMEOBJECT_ALONE";
    public const string UObject = "OBJECT";
}
