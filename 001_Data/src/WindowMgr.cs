/*
 * Keeps a stack of open common popups for the back action: closeLastWindow hides the most recent
 * quit tip or popup, or asks UIMgr to go back when none is recorded.
 */
using System.Collections.Generic;

/// <summary>
/// 通用弹出层的开关记录: 返回键先关最后打开的弹出层, 没有时让栈顶界面返回
/// </summary>
public class WindowMgr : SingletonTemplate<WindowMgr>
{
    private List<SceneType> mCommonViews = new List<SceneType>();

    public void init()
    {
        mCommonViews.Clear();
    }

    public void pushCommonView(SceneType type)
    {
        mCommonViews.Add(type);
    }

    public void popCommonView(SceneType type)
    {
        // LastIndexOf removes the newest entry when the same type was pushed more than once.
        int index = mCommonViews.LastIndexOf(type);
        if (index >= 0)
        {
            mCommonViews.RemoveAt(index);
        }
    }

    public void closeLastWindow()
    {
        if (mCommonViews.Count == 0)
        {
            SingletonTemplate<UIMgr>.Singleton.backTop();
            return;
        }
        // The entry isn't removed here; the stack only shrinks through popCommonView.
        SceneType type = mCommonViews[mCommonViews.Count - 1];
        if (type == SceneType.commonQuit)
        {
            SingletonEx<CommonCtr>.Singleton.hideQuitTipView();
        }
        else
        {
            SingletonEx<CommonCtr>.Singleton.hidePopUpView();
        }
    }

    /// <summary>
    /// 询问是否退出游戏
    /// </summary>
    public void QuitGame()
    {
        SingletonEx<CommonCtr>.Singleton.showQuitTipView();
    }
}
