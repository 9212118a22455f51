using System;

/// <summary>
/// 时间工具: 以服务器时间为准的当前时间
/// </summary>
public class TimeUtils
{
    // 服务器时间与本机时间之差(毫秒)
    private static long mServerOffset = 0;

    private static long localMilliseconds()
    {
        return DateTimeOffset.UtcNow.ToUnixTimeMilliseconds();
    }

    /// <summary>
    /// 用服务器发来的当前时间(毫秒)校准
    /// </summary>
    public static void setServerTime(long serverMilliseconds)
    {
        mServerOffset = serverMilliseconds - localMilliseconds();
    }

    /// <summary>
    /// 当前服务器时间(毫秒)
    /// </summary>
    public static long currentMilliseconds(bool isServer = true)
    {
        return isServer ? localMilliseconds() + mServerOffset : localMilliseconds();
    }

    /// <summary>
    /// 当前时间(秒), isServer 为 false 时取本机时间
    /// </summary>
    public static int currentSeconds(bool isServer = true)
    {
        return (int)((isServer ? currentMilliseconds() : localMilliseconds()) / 1000);
    }
}
