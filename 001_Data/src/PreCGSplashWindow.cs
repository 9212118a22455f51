/*
 * Splash window whose most recently constructed instance is reachable through the static
 * Singleton; startFadeOut sets a 0.5 duration and a 1.5 hold time, then calls the base fadeOut.
 */
using UnityEngine;

/// <summary>
/// 预CG的图片界面
/// </summary>
public class PreCGSplashWindow : SplashWindow
{
    private static PreCGSplashWindow mSingleton;

    public static PreCGSplashWindow Singleton
    {
        get
        {
            return mSingleton;
        }
    }

    public PreCGSplashWindow(string name, string prefabPath) : base(name, prefabPath)
    {
        mSingleton = this;
    }

    protected override void cacheComponents()
    {
        mCanvasGroup = transform.GetComponent<CanvasGroup>();
    }

    public void startFadeOut()
    {
        mDuration = 0.5f;
        mHoldTime = 1.5f;
        fadeOut();
    }
}
