// Stand-in for the rest of DOTween's namespaces: the game's files import them without using a type from them,
// so they hold nothing but the name.
namespace DG.Tweening.Plugins.Core
{
    internal static class NamespaceOnly
    {
    }
}

namespace DG.Tweening.Plugins.Options
{
    internal static class NamespaceOnly
    {
    }
}

namespace DG.Tweening.CustomPlugins
{
    internal static class NamespaceOnly
    {
    }
}
