/*
 * Keeps client-side listeners in lists keyed by message name and calls them in the order they were
 * added when that name is broadcast. A handler is stored at most once per key. Broadcast iterates
 * over a copy of the list, so a handler may add or remove listeners for the same key while the
 * broadcast is running.
 */
using System;
using System.Collections.Generic;

/// <summary>
/// 客户端内部消息的参数
/// </summary>
public class MessageReceiver
{
}

/// <summary>
/// 客户端内部消息: 按名字登记处理者并广播
/// </summary>
public class MessageHandler
{
    Dictionary<string, List<Action<MessageReceiver>>> mHandlers = new Dictionary<string, List<Action<MessageReceiver>>>();

    public void Add(string key, Action<MessageReceiver> handler)
    {
        List<Action<MessageReceiver>> list;
        if (!mHandlers.TryGetValue(key, out list))
        {
            list = new List<Action<MessageReceiver>>();
            mHandlers[key] = list;
        }
        // Delegate equality compares target and method, so adding the same method of the same
        // object a second time is ignored.
        if (!list.Contains(handler))
        {
            list.Add(handler);
        }
    }

    public void Remove(string key, Action<MessageReceiver> handler)
    {
        List<Action<MessageReceiver>> list;
        if (mHandlers.TryGetValue(key, out list))
        {
            list.Remove(handler);
        }
    }

    public void RemoveAll(string key)
    {
        mHandlers.Remove(key);
    }

    public void Broadcast(string key, MessageReceiver param)
    {
        List<Action<MessageReceiver>> list;
        if (mHandlers.TryGetValue(key, out list))
        {
            foreach (Action<MessageReceiver> handler in list.ToArray())
            {
                handler(param);
            }
        }
    }
}
