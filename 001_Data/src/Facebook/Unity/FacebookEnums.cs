/*
 * Enumerations for target platform, HTTP verb, request action type and share dialog mode; each
 * member has an explicit value, so its integer form stays fixed.
 */
namespace Facebook.Unity
{
    /// <summary>
    /// Unknown is 0, so an unassigned field of this type reads as Unknown.
    /// </summary>
    internal enum FacebookUnityPlatform
    {
        Unknown = 0,
        Android = 1,
        IOS = 2,
        WebGL = 3,
        WebPlayer = 4,
        Desktop = 5,
    }

    public enum HttpMethod
    {
        GET = 0,
        POST = 1,
        DELETE = 2,
    }

    public enum OGActionType
    {
        SEND = 0,
        ASKFOR = 1,
        TURN = 2,
    }

    public enum ShareDialogMode
    {
        AUTOMATIC = 0,
        NATIVE = 1,
        WEB = 2,
        FEED = 3,
    }
}
