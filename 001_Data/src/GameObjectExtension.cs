/*
 * Extension methods for GameObject that cover components, layers and attached data. Per-object
 * data, meaning a resource name and an attached data object, is stored in ConditionalWeakTables.
 * These hold the GameObject key weakly, so no removal call is needed when the object is collected.
 * getResName supplies the name GameObjectPool groups objects by, and recycle returns an object to
 * the MonoObjectPool singleton.
 */
using System;
using System.Runtime.CompilerServices;
using UnityEngine;
using UnityEngine.UI;
using Object = UnityEngine.Object;

/// <summary>
/// GameObject 扩展
/// </summary>
public static class GameObjectExtension
{
    static ConditionalWeakTable<GameObject, string> mResNames = new ConditionalWeakTable<GameObject, string>();
    static ConditionalWeakTable<GameObject, object> mDatas = new ConditionalWeakTable<GameObject, object>();

    public static T getComponent<T>(this GameObject go) where T : Component
    {
        return go.GetComponent<T>();
    }

    /// <summary>
    /// 取组件，没有就加上；T 也可以是绑定到物体上的 ComponentEx
    /// </summary>
    public static T getOrAddComponent<T>(this GameObject go) where T : class
    {
        // Unity component types go through GetComponent and AddComponent. Any other T is looked up
        // in ComponentEx.boundComponents, and if absent it is created with its parameterless
        // constructor, which Activator.CreateInstance requires.
        if (typeof(Component).IsAssignableFrom(typeof(T)))
        {
            Component comp = go.GetComponent(typeof(T));
            // Unity's overloaded == treats a destroyed component as null, so a destroyed component
            // gets replaced by a new one.
            if (comp == null)
            {
                comp = go.AddComponent(typeof(T));
            }
            return comp as T;
        }
        ComponentEx bound;
        if (ComponentEx.boundComponents.TryGetValue(go, out bound) && bound is T)
        {
            return bound as T;
        }
        T created = Activator.CreateInstance<T>();
        (created as ComponentEx).gameObject = go;
        return created;
    }

    public static void removeComponent<T>(this GameObject go) where T : Component
    {
        T comp = go.GetComponent<T>();
        if (comp != null)
        {
            // Object.Destroy takes effect at the end of the frame, so GetComponent still finds the
            // component until then.
            Object.Destroy(comp);
        }
    }

    /// <summary>
    /// 设置自身及所有子节点的层
    /// </summary>
    public static void setLayer(this GameObject go, string layerName)
    {
        // LayerMask.NameToLayer returns -1 for a layer name that does not exist.
        setLayer(go.transform, LayerMask.NameToLayer(layerName));
    }

    public static void SetGameObjectLayer(this GameObject go, int layer)
    {
        setLayer(go.transform, layer);
    }

    static void setLayer(Transform t, int layer)
    {
        t.gameObject.layer = layer;
        // Recurses through every descendant, inactive ones included.
        foreach (Transform child in t)
        {
            setLayer(child, layer);
        }
    }

    /// <summary>
    /// 记下对象来自哪个资源（对象池按它归类）
    /// </summary>
    public static void setResName(this GameObject go, string resName)
    {
        mResNames.AddOrUpdate(go, resName);
    }

    public static string getResName(this GameObject go)
    {
        string resName;
        // Objects that were never tagged fall back to their name. Instantiated copies carry the
        // "(Clone)" suffix, so they are grouped under that longer name.
        return mResNames.TryGetValue(go, out resName) ? resName : go.name;
    }

    /// <summary>
    /// 放回 MonoObjectPool
    /// </summary>
    public static void recycle(this GameObject go)
    {
        SingletonBehaviour<MonoObjectPool>.Singleton.recycle(go);
    }

    /// <summary>
    /// 给物体挂上它所代表的数据对象
    /// </summary>
    public static void setData(this GameObject go, object data)
    {
        mDatas.AddOrUpdate(go, data);
    }

    public static void setNativeSize(this GameObject go)
    {
        // Requires an Image on the object, because GetComponent returns null otherwise.
        go.GetComponent<Image>().SetNativeSize();
    }

    public static void destroyChildren(this GameObject go)
    {
        // Destroy is deferred to the end of the frame, so the children, and the child count,
        // remain until then.
        foreach (Transform child in go.transform)
        {
            Object.Destroy(child.gameObject);
        }
    }
}
