/*
 * Internal desktop contract that merges the Facebook, callback-handler and pay interfaces, and
 * adds a check and a lookup for a pipe response by callback id.
 */
namespace Facebook.Unity.Desktop
{
    internal interface IDesktopFacebookImplementation : IDesktopFacebook, IDesktopFacebookCallbackHandler, IFacebook, IFacebookCallbackHandler, IPayFacebook
    {
        bool HaveReceivedPipeResponse();

        string GetPipeResponse(string callbackId);
    }
}
