/*
 * Holds callbacks that run once per Update call until they return true. Something must call the
 * static Update every frame, because this class has no frame loop of its own.
 */
using System.Collections.Generic;

/// <summary>
/// 每帧回调: 回调返回 true 时移除
/// </summary>
public static class FramefuncManager
{
    private static List<FrameFunc> mFuncs = new List<FrameFunc>();

    public static void Add(FrameFunc func)
    {
        // Adding a delegate that is already present is ignored, so it still runs only once per
        // frame.
        if (!mFuncs.Contains(func))
        {
            mFuncs.Add(func);
        }
    }

    public static void Remove(FrameFunc func)
    {
        mFuncs.Remove(func);
    }

    public static void Update()
    {
        // Iterating over a snapshot lets callbacks add or remove others. Additions first run on
        // the next Update, and the Contains check skips callbacks removed earlier in the current
        // pass.
        foreach (FrameFunc func in mFuncs.ToArray())
        {
            if (mFuncs.Contains(func) && func())
            {
                mFuncs.Remove(func);
            }
        }
    }
}

/// <summary>
/// 固定帧回调(目前没有登记的回调)
/// </summary>
public static class FastFrameManager
{
    public static void FixedUpdate()
    {
    }
}
