/*
 * Provides lazily created singletons. SingletonTemplate<T> makes one T per closed type on first
 * access. SingletonEx, SingletonBase and Singleton add nothing, so SingletonEx<X>.Singleton and
 * SingletonTemplate<X>.Singleton return the same object, because the static field belongs to
 * SingletonTemplate<X>. SingletonBehaviour<T> finds an existing component in the scene or creates
 * one on a persistent GameObject. Awake and OnDestroy keep its static reference in step with the
 * live component.
 */
using UnityEngine;

/// <summary>
/// 单例: 第一次取用时创建, 每个类型一个实例
/// </summary>
public class SingletonTemplate<T> where T : class, new()
{
    private static T mInstance;

    public static T Singleton
    {
        get
        {
            if (mInstance == null)
            {
                mInstance = new T();
            }
            return mInstance;
        }
    }
}

/// <summary>
/// 控制器等使用的单例, 与 SingletonTemplate 共用实例
/// </summary>
public class SingletonEx<T> : SingletonTemplate<T> where T : class, new()
{
}

/// <summary>
/// 管理器单例, 与 SingletonTemplate 共用实例
/// </summary>
public class SingletonBase<T> : SingletonTemplate<T> where T : class, new()
{
}

/// <summary>
/// 通用单例, 与 SingletonTemplate 共用实例
/// </summary>
public class Singleton<T> : SingletonTemplate<T> where T : class, new()
{
}

/// <summary>
/// 挂在GameObject上的单例: Awake时登记, 没有时找场景里的或新建一个
/// </summary>
public class SingletonBehaviour<T> : MonoBehaviour where T : MonoBehaviour
{
    private static T mInstance;

    public static T Singleton
    {
        get
        {
            if (mInstance == null)
            {
                // FindObjectOfType returns only active objects, so an instance that is inactive
                // leads to a new one being created.
                mInstance = Object.FindObjectOfType<T>();
                if (mInstance == null)
                {
                    GameObject go = new GameObject(typeof(T).Name);
                    // A created object survives scene loads; one found in the scene is not made
                    // persistent here.
                    Object.DontDestroyOnLoad(go);
                    mInstance = go.AddComponent<T>();
                }
            }
            return mInstance;
        }
    }

    /// <summary>
    /// 单例所在的物体
    /// </summary>
    public GameObject GameObjectExt
    {
        get { return gameObject; }
    }

    public virtual void Awake()
    {
        if (mInstance == null)
        {
            // The first instance to register wins. Later copies stay alive but are not returned by
            // Singleton.
            mInstance = this as T;
        }
    }

    public virtual void Update()
    {
    }

    public virtual void OnDestroy()
    {
        // Only the registered instance clears the reference, so destroying a duplicate leaves the
        // singleton in place.
        if (mInstance == this)
        {
            mInstance = null;
        }
    }

    public virtual void OnLevelWasLoaded(int level)
    {
    }

    public virtual void OnApplicationQuit()
    {
    }

    public virtual void OnApplicationPause(bool paused)
    {
    }
}
