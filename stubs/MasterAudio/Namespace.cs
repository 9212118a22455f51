// Stand-in for Dark Tonic's Master Audio (DarkTonic.MasterAudio): the game imports this namespace but calls nothing
// from it, so it holds nothing but the name.
namespace DarkTonic.MasterAudio
{
    internal static class NamespaceOnly
    {
    }
}
