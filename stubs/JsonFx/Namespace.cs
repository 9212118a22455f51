// Stand-in for JsonFx's JsonFx.Json: the game imports this namespace but calls nothing from it, so it holds nothing but the name.
namespace JsonFx.Json
{
    internal static class NamespaceOnly
    {
    }
}
