// Stand-in for SimpleJson's SimpleJson: the game imports this namespace but calls nothing from it, so it holds nothing but the name.
namespace SimpleJson
{
    internal static class NamespaceOnly
    {
    }
}
