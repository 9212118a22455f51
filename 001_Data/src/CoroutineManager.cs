/*
 * Runs coroutines on one behaviour for code that has none of its own, under ids that stopCoroutine
 * can use to end them early. Each routine is wrapped by run, which drops its id once the routine
 * completes. delayedCall wraps a callback in a timed routine.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Events;

/// <summary>
/// 协程管理: 替不挂在GameObject上的代码跑协程, 以编号停止
/// </summary>
public class CoroutineManager : SingletonBehaviour<CoroutineManager>
{
    private Dictionary<long, Coroutine> mRoutines = new Dictionary<long, Coroutine>();
    private long mNextId = 1;

    public long startCoroutine(IEnumerator routine)
    {
        long id = mNextId++;
        // The id is reserved before starting. If run finishes and removes the id inside
        // StartCoroutine, the ContainsKey check keeps the finished id from being added back.
        mRoutines[id] = null;
        Coroutine co = StartCoroutine(run(id, routine));
        if (mRoutines.ContainsKey(id))
        {
            mRoutines[id] = co;
        }
        return id;
    }

    public void stopCoroutine(long id)
    {
        Coroutine co;
        if (mRoutines.TryGetValue(id, out co))
        {
            mRoutines.Remove(id);
            if (co != null)
            {
                StopCoroutine(co);
            }
        }
    }

    /// <summary>
    /// delay 秒后回调
    /// </summary>
    public long delayedCall(float delay, UnityAction callback)
    {
        return startCoroutine(delay_(delay, callback));
    }

    public long delayedCall(float delay, UnityAction<object> callback, object param)
    {
        return startCoroutine(delay_(delay, () => callback(param)));
    }

    private IEnumerator delay_(float delay, UnityAction callback)
    {
        yield return new WaitForSeconds(delay);
        if (callback != null)
        {
            callback();
        }
    }

    private IEnumerator run(long id, IEnumerator routine)
    {
        yield return routine;
        mRoutines.Remove(id);
    }
}
