// Stand-in for Mob's ShareSDK for Unity (cn.sharesdk.unity3d): the game imports this namespace but calls nothing from it, so it holds nothing but the name.
namespace cn.sharesdk.unity3d
{
    internal static class NamespaceOnly
    {
    }
}
