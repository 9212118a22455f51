// Stand-in for Full Inspector (FullInspector): the game imports this namespace but calls nothing from it, so it holds nothing but the name.
namespace FullInspector
{
    internal static class NamespaceOnly
    {
    }
}
