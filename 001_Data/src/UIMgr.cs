/*
 * Loads view prefabs from Resources by class name under one shared canvas and tracks them in two
 * lists: common views, which stay open, and a stack whose top is the active view. A push notifies
 * the old top with OnExitStackTop and the new one with OnEnterStackTop. Closing goes through
 * close, which removes the view from the stack, calls OnDestroy and destroys its object. After a
 * pop, enterTop re-shows and re-notifies the view that surfaces.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Events;

/// <summary>
/// 界面管理: 在 UI 根物体下加载界面, 维护界面栈(压入, 替换, 弹出)
/// </summary>
public class UIMgr : SingletonTemplate<UIMgr>
{
    private GameObject mRoot;
    private List<View> mCommonViews = new List<View>();
    private List<View> mStack = new List<View>();

    /// <summary>
    /// UI 根物体(Canvas), 所有界面物体都在它下面
    /// </summary>
    public GameObject Root
    {
        get
        {
            if (mRoot == null)
            {
                // The root is created on first access and kept across scene loads, so every view
                // loaded later shares this one canvas.
                mRoot = new GameObject("UIRoot");
                mRoot.AddComponent<Canvas>();
                UnityEngine.Object.DontDestroyOnLoad(mRoot);
            }
            return mRoot;
        }
    }

    /// <summary>
    /// 打开着的界面: 常驻界面在前, 然后是界面栈从底到顶
    /// </summary>
    public List<View> OpenViews
    {
        get
        {
            // A new list is built on each call; changing it does not change the manager's lists.
            List<View> list = new List<View>(mCommonViews);
            list.AddRange(mStack);
            return list;
        }
    }

    /// <summary>
    /// 栈顶界面(栈空时为最后加载的常驻界面)
    /// </summary>
    public static View Current
    {
        get
        {
            UIMgr mgr = Singleton;
            if (mgr.mStack.Count > 0)
            {
                return mgr.mStack[mgr.mStack.Count - 1];
            }
            return mgr.mCommonViews.Count > 0 ? mgr.mCommonViews[mgr.mCommonViews.Count - 1] : null;
        }
    }

    public string CurWinName
    {
        // Only the stack is checked, so with just common views open the name is empty.
        get { return mStack.Count > 0 ? mStack[mStack.Count - 1].GetType().Name : string.Empty; }
    }

    public string CurViewName
    {
        get { return CurWinName; }
    }

    public static bool isTopScene<T>() where T : View
    {
        return Singleton.mStack.Count > 0 && Singleton.mStack[Singleton.mStack.Count - 1] is T;
    }

    public static bool IsTopView<T>() where T : View
    {
        return isTopScene<T>();
    }

    /// <summary>
    /// 加载界面 T 压到栈顶
    /// </summary>
    public void PushView<T>(bool isPlayAni = false, LoadingType loadingType = LoadingType.invalid, UnityAction<View> callback = null, bool isWaitSceneLoaded = false) where T : View, new()
    {
        T view = new T();
        // Common views skip the stack entirely, so they get no stack-top callbacks and none of the
        // stack operations close them.
        if (view.IsCommon)
        {
            mCommonViews.Add(view);
            load(view);
        }
        else
        {
            if (mStack.Count > 0)
            {
                // The old top is told it is leaving before the new view is added and loaded.
                mStack[mStack.Count - 1].OnExitStackTop();
            }
            mStack.Add(view);
            load(view);
            // load runs the view's start-up calls. If those calls removed the view from the stack,
            // OnEnterStackTop is skipped.
            if (mStack.Contains(view))
            {
                view.OnEnterStackTop();
            }
        }
        // The callback runs after loading has finished, for common views and stack views alike.
        if (callback != null)
        {
            callback(view);
        }
    }

    /// <summary>
    /// 关闭栈顶界面, 换成界面 T
    /// </summary>
    public void ReplaceView<T>(bool isPlayAni = false, LoadingType loadingType = LoadingType.invalid, UnityAction<View> callback = null, bool isWaitSceneLoaded = false) where T : View, new()
    {
        if (mStack.Count > 0)
        {
            // close calls OnDestroy rather than OnExitStackTop, and no enterTop follows. The view
            // below is therefore not re-shown before PushView sends it OnExitStackTop.
            close(mStack[mStack.Count - 1]);
        }
        PushView<T>(isPlayAni, loadingType, callback, isWaitSceneLoaded);
    }

    /// <summary>
    /// 关闭栈里所有界面, 只留界面 T
    /// </summary>
    public void ReplaceAllScene<T>(bool isWaitSceneLoaded = false) where T : View, new()
    {
        closeAllWindow();
        PushView<T>(false, LoadingType.invalid, null, isWaitSceneLoaded);
    }

    /// <summary>
    /// 关闭栈顶界面
    /// </summary>
    public void PopView(bool isPlayAni = false, UnityAction callback = null)
    {
        if (mStack.Count > 0)
        {
            close(mStack[mStack.Count - 1]);
            // enterTop re-shows and notifies whichever view is now on top. On an empty stack, the
            // callback still runs.
            enterTop();
        }
        if (callback != null)
        {
            callback();
        }
    }

    /// <summary>
    /// 关闭栈里的界面 T
    /// </summary>
    public void PopView<T>(bool isPlayAni = false, UnityAction callback = null) where T : View
    {
        // When the stack holds several instances of T, FindLast picks the one nearest the top.
        View view = mStack.FindLast(v => v is T);
        if (view != null)
        {
            // The view below becomes active and needs enterTop only when the closed view was on
            // top. Closing a deeper view leaves the top untouched.
            bool wasTop = view == mStack[mStack.Count - 1];
            close(view);
            if (wasTop)
            {
                enterTop();
            }
        }
        if (callback != null)
        {
            callback();
        }
    }

    /// <summary>
    /// 关闭界面 T 之上的所有界面
    /// </summary>
    public void CloseToWin<T>() where T : View
    {
        if (mStack.FindLast(v => v is T) == null)
        {
            return;
        }
        bool closed = false;
        // The check above guarantees a T in the stack, and each close removes the top. The loop
        // therefore stops at the topmost T without emptying the stack.
        while (!(mStack[mStack.Count - 1] is T))
        {
            close(mStack[mStack.Count - 1]);
            closed = true;
        }
        if (closed)
        {
            enterTop();
        }
    }

    /// <summary>
    /// 关闭栈里所有界面(常驻界面不关)
    /// </summary>
    public void closeAllWindow()
    {
        // Views are closed top-down, and enterTop is never called, so no view is re-shown in
        // between.
        while (mStack.Count > 0)
        {
            close(mStack[mStack.Count - 1]);
        }
    }

    /// <summary>
    /// 加载场景, 完成后回调
    /// </summary>
    public void PushScene(string sceneName, UnityAction callback)
    {
        // The prefab is instantiated outside Root and outside both lists, so none of the view
        // operations close it.
        GameObject scene = UnityEngine.Object.Instantiate(Resources.Load<GameObject>(sceneName));
        scene.name = sceneName;
        if (callback != null)
        {
            callback();
        }
    }

    /// <summary>
    /// 栈顶界面返回
    /// </summary>
    public void backTop()
    {
        if (mStack.Count > 0)
        {
            mStack[mStack.Count - 1].Back();
        }
    }

    private void enterTop()
    {
        if (mStack.Count > 0)
        {
            // 下面的界面打开时可能把它隐藏了(如 isHideMap), 回到栈顶时重新显示
            mStack[mStack.Count - 1].Show();
            mStack[mStack.Count - 1].OnEnterStackTop();
            if (mStack[mStack.Count - 1] is RegionMapview)
            {
                // 回到大地图时主界面重新出现
                SingletonEx<MainInterfaceCtr>.Singleton.fadeView(false);
            }
        }
    }

    private void load(View view)
    {
        string name = view.GetType().Name;
        GameObject go = UnityEngine.Object.Instantiate(Resources.Load<GameObject>(name));
        go.name = name;
        // Passing false keeps the prefab's own local layout under the canvas.
        go.transform.SetParent(Root.transform, false);
        view.RootObject = go;
        // RootObject is assigned first so these calls can reach the view's object. They run in
        // order: load complete, listener setup, then start.
        view.OnLoadCompleted();
        view.AddListener();
        view.origin_Start();
    }

    private void close(View view)
    {
        // close only removes the view from the stack; a view not in the stack is still destroyed.
        mStack.Remove(view);
        view.OnDestroy();
        if (view.RootObject != null)
        {
            // DestroyImmediate removes the object right away rather than at the end of the frame.
            UnityEngine.Object.DestroyImmediate(view.RootObject);
        }
        view.RootObject = null;
    }
}
