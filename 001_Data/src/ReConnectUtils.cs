/// <summary>
/// 断线重连的检查
/// </summary>
public static class ReConnectUtils
{
    /// <summary>
    /// 回到前台时: 游戏中且连接已断则重连
    /// </summary>
    public static void checkNetwork()
    {
        if (Main.Singleton.CurrentState == Main.EnumGameState.Main
            && !SingletonTemplate<NetworkManager>.Singleton.isConnected())
        {
            SingletonTemplate<ConnectManager>.Singleton.reconnect();
        }
    }

    /// <summary>
    /// 重连成功: 补发断线期间的请求
    /// </summary>
    public static void checkReConnectNorMsg()
    {
        SingletonTemplate<ConnectManager>.Singleton.sendPending();
    }

    /// <summary>
    /// 重连成功: 通知连接已恢复
    /// </summary>
    public static void checkReConnectResult()
    {
        SingletonTemplate<GlobalED>.Singleton.ED.dispatchEvent((int)EventId.Net_Connected, null);
    }
}
