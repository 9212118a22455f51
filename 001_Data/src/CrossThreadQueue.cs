/*
 * Lets any thread queue actions that later run on the main thread, in the order they were queued,
 * inside the Update of an instance of this component.
 */
using System;
using System.Collections.Concurrent;
using UnityEngine;

/// <summary>
/// 其他线程投递的操作，在主线程的 Update 中执行
/// </summary>
public class CrossThreadQueue : MonoBehaviour
{
    static ConcurrentQueue<Action> mQueue = new ConcurrentQueue<Action>();

    public static void Enqueue(Action action)
    {
        mQueue.Enqueue(action);
    }

    void Update()
    {
        Action action;
        // Runs everything in the queue, including actions added while draining, before Update
        // returns.
        while (mQueue.TryDequeue(out action))
        {
            action();
        }
    }
}
