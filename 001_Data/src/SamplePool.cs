/*
 * Keeps spare GameObjects in one stack per integer type key. pop reuses the most recently pushed
 * instance for that key. Otherwise it instantiates the prefab and runs DoStart on a new compType
 * object. push files an instance under its key.
 */
using UnityEngine;
using System.Collections.Generic;

public class SamplePool
{
    public SamplePool()
    {
        mMap = new Dictionary<int, Stack<GameObject>>();
    }

    private Dictionary<int, Stack<GameObject>> mMap;
    private static System.Type[] constructorParam = new System.Type[] { };
    public GameObject pop(int type, GameObject prefab, System.Type compType)
    {
        if (mMap.ContainsKey(type) && mMap[type].Count > 0)
        {
            return mMap[type].Pop();
        }

        GameObject instance = GameObject.Instantiate(prefab);

        // compType must derive from ComponentEx and have a public parameterless constructor.
        // Reused instances skip this step.
        var comp = (ComponentEx)compType.GetConstructor(constructorParam).Invoke(constructorParam);
        comp.DoStart(instance);
        return instance;
    }

    public void push(int type, GameObject instance)
    {
        if (!mMap.ContainsKey(type))
        {
            mMap.Add(type, new Stack<GameObject>());
        }
        mMap[type].Push(instance);
    }
}
