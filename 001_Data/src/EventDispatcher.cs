/*
 * Keeps two tables of handlers keyed by integer event id: permanent listeners and one-shot
 * listeners. The Enum overloads convert the enum to its int value and call the int versions, so an
 * enum member and its number reach the same handlers. dispatchEvent wraps the id and payload in a
 * single BaseEvent, runs and clears the one-shot handlers first, then runs the permanent ones.
 * Destory empties both tables.
 */
using System;
using System.Collections.Generic;
using UnityEngine.Events;

/// <summary>
/// 事件派发器: 把事件交给登记了该事件号的监听者
/// </summary>
public class EventDispatcher
{
    /// <summary>
    /// Handlers are stored per event id. A handler appears at most once in each list because add
    /// skips duplicates.
    /// </summary>
    private Dictionary<int, List<UnityAction<BaseEvent>>> mListeners = new Dictionary<int, List<UnityAction<BaseEvent>>>();
    private Dictionary<int, List<UnityAction<BaseEvent>>> mOnceListeners = new Dictionary<int, List<UnityAction<BaseEvent>>>();

    public void addListener(int eventId, UnityAction<BaseEvent> handler)
    {
        add(mListeners, eventId, handler);
    }

    public void addListener(Enum eventId, UnityAction<BaseEvent> handler)
    {
        // Convert.ToInt32 throws OverflowException for an enum value outside the int range.
        addListener(Convert.ToInt32(eventId), handler);
    }

    /// <summary>
    /// 只收一次的监听
    /// </summary>
    public void addListenerOnce(int eventId, UnityAction<BaseEvent> handler)
    {
        add(mOnceListeners, eventId, handler);
    }

    public void removeListener(int eventId, UnityAction<BaseEvent> handler)
    {
        List<UnityAction<BaseEvent>> list;
        // The handler is removed from both tables, so one call cancels it whether it was added as
        // permanent or as one-shot.
        if (mListeners.TryGetValue(eventId, out list))
        {
            list.Remove(handler);
        }
        if (mOnceListeners.TryGetValue(eventId, out list))
        {
            list.Remove(handler);
        }
    }

    public void removeListener(Enum eventId, UnityAction<BaseEvent> handler)
    {
        removeListener(Convert.ToInt32(eventId), handler);
    }

    public void dispatchEvent(int eventId, object data = null)
    {
        BaseEvent evt = new BaseEvent(eventId, data);
        List<UnityAction<BaseEvent>> list;
        if (mOnceListeners.TryGetValue(eventId, out list) && list.Count > 0)
        {
            // The list is copied and emptied before any handler runs. A one-shot handler that
            // registers itself again is therefore kept for the next dispatch and is not called
            // again now.
            UnityAction<BaseEvent>[] once = list.ToArray();
            list.Clear();
            foreach (UnityAction<BaseEvent> handler in once)
            {
                // An exception thrown by a handler stops the rest of this dispatch, and the
                // one-shot list has already been cleared by then.
                handler(evt);
            }
        }
        if (mListeners.TryGetValue(eventId, out list) && list.Count > 0)
        {
            // Iterating over a copy lets handlers add or remove listeners during dispatch. Such
            // changes take effect from the next dispatch.
            foreach (UnityAction<BaseEvent> handler in list.ToArray())
            {
                handler(evt);
            }
        }
    }

    public void dispatchEvent(Enum eventId, object data = null)
    {
        dispatchEvent(Convert.ToInt32(eventId), data);
    }

    public void Destory()
    {
        mListeners.Clear();
        mOnceListeners.Clear();
    }

    private static void add(Dictionary<int, List<UnityAction<BaseEvent>>> table, int eventId, UnityAction<BaseEvent> handler)
    {
        List<UnityAction<BaseEvent>> list;
        if (!table.TryGetValue(eventId, out list))
        {
            list = new List<UnityAction<BaseEvent>>();
            table[eventId] = list;
        }
        // Adding the same delegate twice for one id keeps a single entry, so it runs once per
        // dispatch.
        if (!list.Contains(handler))
        {
            list.Add(handler);
        }
    }
}
