// Stand-in for BestHTTP's BestHTTP.JSON: the game imports this namespace but calls nothing from it, so it holds nothing but the name.
namespace BestHTTP.JSON
{
    internal static class NamespaceOnly
    {
    }
}
