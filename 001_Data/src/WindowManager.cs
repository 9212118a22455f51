/*
 * Keeps windows by name plus a list of open ones, and shows them under per-layer children of a
 * global canvas created on first use. open makes a default BaseWindow for an unregistered name,
 * refreshes a window already open instead of showing it twice, and otherwise adds it to the open
 * list and calls BaseWindow.show; close removes it and calls hide. show instantiates the prefab
 * loaded from Resources under the window's name, runs the subclass hooks, then attaches and
 * notifies the BaseWindowBehavior scripts on the instance; hide closes child windows, notifies
 * those scripts and destroys the instance. A Ticker on the canvas calls onUpdate on open windows
 * every frame.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.EventSystems;
using UnityEngine.UI;

/// <summary>
/// 窗口管理: 按名字登记窗口, 在全局画布的各层下打开和关闭
/// </summary>
public class WindowManager : SingletonTemplate<WindowManager>
{
    public const float ReferenceScreenWidth = 1280f;

    /// <summary>
    /// 每帧更新打开着的窗口
    /// </summary>
    private class Ticker : MonoBehaviour
    {
        void Update()
        {
            // Iterates a copy so a window can close itself, or open others, during onUpdate.
            foreach (BaseWindow win in WindowManager.Singleton.mOpened.ToArray())
            {
                win.onUpdate(Time.deltaTime);
            }
        }
    }

    private Dictionary<string, BaseWindow> mWindows = new Dictionary<string, BaseWindow>();
    private List<BaseWindow> mOpened = new List<BaseWindow>();
    private Canvas mCanvas;

    public Canvas GloabCanvas
    {
        get
        {
            if (mCanvas == null)
            {
                GameObject go = new GameObject("GlobalCanvas");
                // The canvas survives scene loads; if it is destroyed anyway, the next access
                // builds a new one with its own Ticker.
                UnityEngine.Object.DontDestroyOnLoad(go);
                mCanvas = go.AddComponent<Canvas>();
                // The Ticker lives here, so nothing is updated until the canvas is first used.
                go.AddComponent<Ticker>();
            }
            return mCanvas;
        }
    }

    public void registerWindows(params BaseWindow[] windows)
    {
        foreach (BaseWindow win in windows)
        {
            // A later window with the same name replaces the earlier one.
            mWindows[win.name] = win;
        }
    }

    public BaseWindow getWindow(string name)
    {
        BaseWindow win;
        mWindows.TryGetValue(name, out win);
        return win;
    }

    public void open(string name, object param, UILayout layout, UILayer layer)
    {
        BaseWindow win = getWindow(name);
        if (win == null)
        {
            // The name serves as the Resources path of the prefab and as the behavior type name in
            // show.
            win = new BaseWindow(name);
            mWindows[name] = win;
        }
        // Opening an open window only passes the new parameter to its behaviors' refreshView.
        if (mOpened.Contains(win))
        {
            win.refresh(param);
            return;
        }
        // Added before show so isWindowOpen is already true while behaviors run onWinOpen.
        mOpened.Add(win);
        win.show(layerRoot(layer), layer, param);
    }

    /// <summary>
    /// 先关闭其他窗口再打开
    /// </summary>
    public void openRoot(string name, object param, UILayout layout, UILayer layer)
    {
        closeAllWindow();
        open(name, param, layout, layer);
    }

    public void close(string name)
    {
        BaseWindow win = getWindow(name);
        // Closing a window that isn't open does nothing, so a second close has no effect.
        if (win != null && mOpened.Remove(win))
        {
            win.hide();
        }
    }

    public void closeLayer(UILayer layer)
    {
        // A copy is needed because close removes from mOpened, and hide may close child windows
        // too.
        foreach (BaseWindow win in mOpened.ToArray())
        {
            if (win.layer == layer)
            {
                close(win.name);
            }
        }
    }

    public void closeAllWindow()
    {
        foreach (BaseWindow win in mOpened.ToArray())
        {
            close(win.name);
        }
    }

    public bool isWindowOpen(string name)
    {
        return mOpened.Exists(w => w.name == name);
    }

    public bool hasWindowOnLayer(UILayer layer)
    {
        return mOpened.Exists(w => w.layer == layer);
    }

    private Transform layerRoot(UILayer layer)
    {
        Transform root = GloabCanvas.transform;
        // Each layer is a child named after the enum value, made on demand; SetParent with false
        // keeps its local transform.
        Transform t = root.Find(layer.ToString());
        if (t == null)
        {
            t = new GameObject(layer.ToString()).transform;
            t.SetParent(root, false);
        }
        return t;
    }
}

/// <summary>
/// 窗口: 窗口物体按名字加载, 打开时缓存控件, 登记监听, 通知窗口上的脚本
/// </summary>
public class BaseWindow
{
    public string name;
    public UILayer layer;
    protected GameObject mRoot;
    protected GameObject mWinPrefab;
    protected object mWinParam;
    private List<BaseWindowBehavior> mBehaviors = new List<BaseWindowBehavior>();
    private List<UnityAction> mCellEvents = new List<UnityAction>();
    private List<string> mChildWindows = new List<string>();

    public BaseWindow(string name)
    {
        this.name = name;
    }

    public GameObject gameObject
    {
        get { return mRoot; }
    }

    internal void show(Transform parent, UILayer layer, object param)
    {
        this.layer = layer;
        // The name must be a Resources path to a prefab; the instance is renamed to drop Unity's
        // (Clone) suffix.
        mRoot = UnityEngine.Object.Instantiate(Resources.Load<GameObject>(name));
        mRoot.name = name;
        mRoot.transform.SetParent(parent, false);
        // mWinPrefab points at the instance, not at the loaded asset.
        mWinPrefab = mRoot;
        mWinParam = param;
        // Subclass hooks run before behaviors are gathered, so controls are cached and listeners
        // added before any onWinOpen.
        OnAutoSetUIProperty();
        cacheComponents();
        addListeners();

        mBehaviors.Clear();
        // A BaseWindowBehavior subclass named exactly like the window is added to the root when it
        // isn't there already.
        Type scriptType = Type.GetType(name);
        if (scriptType != null && typeof(BaseWindowBehavior).IsAssignableFrom(scriptType))
        {
            if (mRoot.GetComponent(scriptType) == null)
            {
                mRoot.AddComponent(scriptType);
            }
        }
        // Inactive children are included; each behavior gets the window and parameter before
        // onWinOpen.
        mBehaviors.AddRange(mRoot.GetComponentsInChildren<BaseWindowBehavior>(true));
        foreach (BaseWindowBehavior behavior in mBehaviors)
        {
            behavior.window = this;
            behavior.setParameter(param);
            behavior.onWinOpen();
        }
        PlayOpenMusic();
        onShow();
    }

    internal void hide()
    {
        // Children close through the manager so they also leave its open list; a child already
        // closed is skipped there.
        foreach (string child in mChildWindows)
        {
            SingletonTemplate<WindowManager>.Singleton.close(child);
        }
        mChildWindows.Clear();
        // A copy lets a callback remove itself with removeCellEvent while the list is walked.
        foreach (UnityAction onDestroy in mCellEvents.ToArray())
        {
            onDestroy();
        }
        mCellEvents.Clear();
        removeListeners();
        foreach (BaseWindowBehavior behavior in mBehaviors)
        {
            // Behaviors are told before DestroyImmediate removes them along with the root.
            behavior.onWinClose();
        }
        mBehaviors.Clear();
        PlayCloseMusic();
        clearComponents();
        UnityEngine.Object.DestroyImmediate(mRoot);
        mRoot = null;
        mWinPrefab = null;
        unloadRes();
    }

    public void refresh(object param)
    {
        foreach (BaseWindowBehavior behavior in mBehaviors)
        {
            // The parameter is passed on as is; the stored mWinParam isn't updated.
            behavior.refreshView(param);
        }
    }

    public Transform getChild(string path)
    {
        return mRoot.transform.Find(path);
    }

    /// <summary>
    /// 登记窗口上的格子，窗口关闭时销毁它
    /// </summary>
    public void addCellEvent(UnityAction onDestroy)
    {
        mCellEvents.Add(onDestroy);
    }

    public void removeCellEvent(UnityAction onDestroy)
    {
        mCellEvents.Remove(onDestroy);
    }

    /// <summary>
    /// 打开子窗口，随本窗口一起关闭
    /// </summary>
    public void openChildWindow(string name, object param)
    {
        // Recorded even if the child is already open, so it will still close with this window.
        mChildWindows.Add(name);
        // The child opens on this window's layer.
        SingletonTemplate<WindowManager>.Singleton.open(name, param, UILayout.Center, layer);
    }

    /// <summary>
    /// 给控件登记界面事件(点击)
    /// </summary>
    protected void addUIEventListeners(GameObject go, UnityAction<GameObject, BaseEventData> handler, UIEventType type)
    {
        Button btn = go.GetComponent<Button>();
        if (btn == null)
        {
            btn = go.AddComponent<Button>();
        }
        // The handler receives the control and null event data on every click.
        btn.onClick.AddListener(() => handler(go, null));
    }

    public void AutoSetUIProperty<T>(T target)
    {
        UIView.BindFields(target, mRoot);
    }

    public long delayCall(float delay, UnityAction callback)
    {
        return CoroutineManager.Singleton.delayedCall(delay, callback);
    }

    public long startCoroutine(IEnumerator routine)
    {
        return CoroutineManager.Singleton.startCoroutine(routine);
    }

    public virtual void onClose()
    {
        // Closing goes through the manager so the window leaves the open list before hide runs.
        SingletonTemplate<WindowManager>.Singleton.close(name);
    }

    public virtual void onUpdate(float deltaTime)
    {
    }

    protected virtual void OnAutoSetUIProperty()
    {
    }

    protected virtual void cacheComponents()
    {
    }

    protected virtual void clearComponents()
    {
    }

    protected virtual void addListeners()
    {
    }

    protected virtual void removeListeners()
    {
    }

    protected virtual void onShow()
    {
    }

    protected virtual void unloadRes()
    {
    }

    protected virtual void PlayOpenMusic()
    {
    }

    protected virtual void PlayCloseMusic()
    {
    }
}

/// <summary>
/// 窗口物体上的脚本
/// </summary>
public class BaseWindowBehavior : MonoBehaviour
{
    internal BaseWindow window;

    public virtual void Awake()
    {
    }

    public virtual void OnDestroy()
    {
    }

    public virtual void onWinOpen()
    {
    }

    public virtual void onWinClose()
    {
    }

    public virtual void refreshView(object obj = null)
    {
    }

    public virtual void setParameter(object param)
    {
    }

    public void closeWindow()
    {
        // Does nothing until show has assigned the window.
        if (window != null)
        {
            SingletonTemplate<WindowManager>.Singleton.close(window.name);
        }
    }

    public void AutoSetUIProperty<T>(T target)
    {
        UIView.BindFields(target, gameObject);
    }

    public long delayCall(float delay, UnityAction callback)
    {
        return CoroutineManager.Singleton.delayedCall(delay, callback);
    }

    public void cancelDelayCall(long id)
    {
        // A delayCall id is stopped the same way as a coroutine id.
        CoroutineManager.Singleton.stopCoroutine(id);
    }

    public void stopCoroutine(long id)
    {
        CoroutineManager.Singleton.stopCoroutine(id);
    }
}

/// <summary>
/// 界面脚本基类
/// </summary>
public class BaseBehaviour : MonoBehaviour
{
    public T getComponent<T>() where T : Component
    {
        return gameObject.getComponent<T>();
    }

    public virtual void Awake()
    {
    }

    public virtual void Start()
    {
    }

    public virtual void Update()
    {
    }

    public virtual void OnDestroy()
    {
    }

    public void AutoSetUIProperty<T>(T target)
    {
        UIView.BindFields(target, gameObject);
    }

    public Transform getChild(string path)
    {
        return transform.Find(path);
    }

    public long delayCall(float delay, UnityAction callback)
    {
        return CoroutineManager.Singleton.delayedCall(delay, callback);
    }

    public void cancelDelayCall(long id)
    {
        CoroutineManager.Singleton.stopCoroutine(id);
    }

    public long startCoroutine(IEnumerator routine)
    {
        return CoroutineManager.Singleton.startCoroutine(routine);
    }
}

/// <summary>
/// 窗口物体上的界面脚本
/// </summary>
public class UIWindow : MonoBehaviour
{
}
