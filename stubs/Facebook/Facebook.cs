// Stand-in for the Facebook SDK for Unity: AccessToken and the SDK interfaces that the game's own Facebook.Unity files
// name. Nothing calls a member of them; sign-in goes through the game's own SDK manager, which answers as a guest.
namespace Facebook.Unity
{
    public class AccessToken
    {
    }

    public interface IFacebook
    {
    }

    public interface IFacebookCallbackHandler
    {
    }

    public interface IPayFacebook
    {
    }
}

namespace Facebook.Unity.Desktop
{
    public interface IDesktopFacebook
    {
    }

    public interface IDesktopFacebookCallbackHandler
    {
    }
}
