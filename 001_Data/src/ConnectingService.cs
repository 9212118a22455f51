/// <summary>
/// 等待服务器时的锁屏提示
/// </summary>
public static class ConnectingService
{
    /// <summary>
    /// True only when the lock-screen view exists, its root object still exists and the view
    /// reports it is showing.
    /// </summary>
    public static bool isShowing
    {
        get
        {
            Common_SecondView view = SingletonEx<Common_SecCtr>.Singleton.view;
            return view != null && view.RootObject != null && view.isShowing;
        }
    }

    public static void show(bool autoClose, bool delayShow = true)
    {
        // Both flags are passed unchanged to the controller.
        SingletonEx<Common_SecCtr>.Singleton.showLockScreen(autoClose, delayShow);
    }

    public static void hide()
    {
        SingletonEx<Common_SecCtr>.Singleton.hideLockSreen();
    }
}
