/*
 * Pools UI objects by prefab name. add registers a prefab and pre-fills its idle stack. spawn pops
 * an idle instance or instantiates a new one. recycle deactivates an instance and parks it under
 * the pool's own transform. Every instance carries its prefab name through setResName, and recycle
 * reads that name back to choose the stack.
 */
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// 按预设名缓存界面小物件（如图片字的单个字符）
/// </summary>
public class MonoObjectPool : SingletonBehaviour<MonoObjectPool>
{
    Dictionary<string, GameObject> mPrefabs = new Dictionary<string, GameObject>();
    Dictionary<string, Stack<GameObject>> mIdle = new Dictionary<string, Stack<GameObject>>();

    /// <summary>
    /// 登记预设并预先生成 count 个；replace 为真时替换同名预设
    /// </summary>
    public void add(GameObject prefab, int count, bool replace = false)
    {
        string name = prefab.name;
        // A name that is already registered is left alone unless replace is set; with replace,
        // count more instances of the new prefab are also created.
        if (mPrefabs.ContainsKey(name) && !replace)
        {
            return;
        }
        mPrefabs[name] = prefab;
        for (int i = 0; i < count; i++)
        {
            recycle(create(name));
        }
    }

    GameObject create(string name)
    {
        GameObject go = GameObject.Instantiate(mPrefabs[name]);
        go.name = name;
        go.setResName(name);
        return go;
    }

    public GameObject spawn(string name)
    {
        Stack<GameObject> idle;
        GameObject go = null;
        if (mIdle.TryGetValue(name, out idle))
        {
            // Pooled objects destroyed elsewhere compare equal to null in Unity, so they are
            // popped and skipped.
            while (go == null && idle.Count > 0)
            {
                go = idle.Pop();
            }
        }
        if (go == null)
        {
            if (!mPrefabs.ContainsKey(name) || mPrefabs[name] == null)
            {
                Debug.LogError("MonoObjectPool has no prefab " + name);
                return null;
            }
            go = create(name);
        }
        // Spawned objects come back active and at the scene root; keeping world values false keeps
        // local transform values.
        go.transform.SetParent(null, false);
        go.SetActive(true);
        return go;
    }

    public void recycle(GameObject go)
    {
        string name = go.getResName();
        Stack<GameObject> idle;
        if (!mIdle.TryGetValue(name, out idle))
        {
            idle = new Stack<GameObject>();
            mIdle[name] = idle;
        }
        go.SetActive(false);
        go.transform.SetParent(transform, false);
        idle.Push(go);
    }

    /// <summary>
    /// 销毁池中闲置对象；clearPrefabs 为真时连预设登记一起清掉
    /// </summary>
    public void removeAll(bool clearPrefabs = false)
    {
        foreach (Stack<GameObject> idle in mIdle.Values)
        {
            // Only idle objects are destroyed; objects that are currently spawned stay alive.
            foreach (GameObject go in idle)
            {
                if (go != null)
                {
                    GameObject.Destroy(go);
                }
            }
        }
        mIdle.Clear();
        if (clearPrefabs)
        {
            mPrefabs.Clear();
        }
    }
}
