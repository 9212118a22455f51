/*
 * Callback delegate types: result handlers typed to an IResult subtype, a Unity visibility toggle
 * and an init-complete signal.
 */
namespace Facebook.Unity
{
    public delegate void FacebookDelegate<T>(T result) where T : IResult;

    public delegate void HideUnityDelegate(bool isUnityShown);

    public delegate void InitDelegate();
}
