/*
 * Wraps a Dictionary so that reading a missing key returns the type's default instead of throwing,
 * and adding an existing key overwrites it. The indexer follows the same rules. An extension
 * destroys every GameObject held in such a map and then empties it.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// 字典的包装: get 取不到时返回默认值, add 覆盖已有的值
/// </summary>
public class Map<K, V> : IEnumerable<KeyValuePair<K, V>>
{
    private Dictionary<K, V> mContainer = new Dictionary<K, V>();

    public Dictionary<K, V> Container
    {
        // Exposes the underlying dictionary itself, so changes made through it show up in the map.
        get { return mContainer; }
    }

    public V this[K key]
    {
        get { return get(key); }
        set { add(key, value); }
    }

    public void add(K key, V value)
    {
        mContainer[key] = value;
    }

    public V get(K key)
    {
        V value;
        // When the key is absent, TryGetValue leaves value at default: null for reference types, 0
        // for ints.
        mContainer.TryGetValue(key, out value);
        return value;
    }

    public void remove(K key)
    {
        mContainer.Remove(key);
    }

    public bool ContainsKey(K key)
    {
        return mContainer.ContainsKey(key);
    }

    public void clear()
    {
        mContainer.Clear();
    }

    public IEnumerator<KeyValuePair<K, V>> GetEnumerator()
    {
        return mContainer.GetEnumerator();
    }

    IEnumerator IEnumerable.GetEnumerator()
    {
        return mContainer.GetEnumerator();
    }
}

public static class MapExtension
{
    /// <summary>
    /// 销毁表里所有物体并清空
    /// </summary>
    public static void DestroyAllObj<K>(this Map<K, GameObject> map)
    {
        foreach (GameObject obj in map.Container.Values)
        {
            // Entries that are null, or already destroyed by Unity, are skipped; the map is
            // cleared either way.
            if (obj != null)
            {
                GameObject.Destroy(obj);
            }
        }
        map.clear();
    }
}
