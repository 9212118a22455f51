/*
 * Keeps inactive GameObjects for reuse, grouped by resource name. mIdle stacks the objects ready
 * to hand out. mOwned records every object the pool has accepted, whether idle or handed out.
 * mMaxCount caps how many objects each name may own, with no cap when unset. pushItem files an
 * object under its getResName name, deactivates it and stacks it, destroying new objects once the
 * cap is reached. popItem reactivates the most recently pushed live object.
 */
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// 按资源名缓存场景对象，每种有数量上限
/// </summary>
public class GameObjectPool
{
    Dictionary<string, Stack<GameObject>> mIdle = new Dictionary<string, Stack<GameObject>>();
    Dictionary<string, HashSet<GameObject>> mOwned = new Dictionary<string, HashSet<GameObject>>();
    Dictionary<string, int> mMaxCount = new Dictionary<string, int>();

    public void setGameobjectMaxCount(string resName, int max)
    {
        mMaxCount[resName] = max;
    }

    public int GetGameobjectMaxCount(string resName)
    {
        int max;
        // A name with no entry has no cap.
        return mMaxCount.TryGetValue(resName, out max) ? max : int.MaxValue;
    }

    /// <summary>
    /// 池里登记过的该资源对象数（闲置的和取出的）
    /// </summary>
    public int GetCurCount(string resName)
    {
        HashSet<GameObject> owned;
        if (!mOwned.TryGetValue(resName, out owned))
        {
            return 0;
        }
        // In Unity, destroyed objects compare equal to null. They are pruned here before counting,
        // which frees room under the cap.
        owned.RemoveWhere(go => go == null);
        return owned.Count;
    }

    public bool contains(string resName)
    {
        Stack<GameObject> idle;
        return mIdle.TryGetValue(resName, out idle) && idle.Count > 0;
    }

    public GameObject popItem(string resName)
    {
        Stack<GameObject> idle;
        if (!mIdle.TryGetValue(resName, out idle))
        {
            return null;
        }
        // Destroyed entries are discarded until a live one is found. Popped objects stay in mOwned
        // and keep counting toward the cap.
        while (idle.Count > 0)
        {
            GameObject go = idle.Pop();
            if (go != null)
            {
                go.SetActive(true);
                return go;
            }
        }
        return null;
    }

    public void pushItem(GameObject go)
    {
        string resName = go.getResName();
        HashSet<GameObject> owned;
        if (!mOwned.TryGetValue(resName, out owned))
        {
            owned = new HashSet<GameObject>();
            mOwned[resName] = owned;
        }
        Stack<GameObject> idle;
        if (!mIdle.TryGetValue(resName, out idle))
        {
            idle = new Stack<GameObject>();
            mIdle[resName] = idle;
        }
        // Objects the pool already owns are always taken back; only new objects are checked
        // against the cap. For example, with a cap of 2 and two owned objects handed out, pushing
        // a third new object destroys it. With a cap of 0, every new object is destroyed.
        if (!owned.Contains(go) && GetCurCount(resName) >= GetGameobjectMaxCount(resName))
        {
            GameObject.Destroy(go);
            return;
        }
        owned.Add(go);
        go.SetActive(false);
        idle.Push(go);
    }

    public void cleanAll()
    {
        // Only idle objects are destroyed. Handed-out objects are forgotten and count as new if
        // pushed again. Caps in mMaxCount are kept.
        foreach (Stack<GameObject> idle in mIdle.Values)
        {
            foreach (GameObject go in idle)
            {
                if (go != null)
                {
                    GameObject.Destroy(go);
                }
            }
        }
        mIdle.Clear();
        mOwned.Clear();
    }
}
