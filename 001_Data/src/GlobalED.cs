/*
 * Holds the single EventDispatcher shared across the game, created together with the singleton.
 * The static methods forward to Singleton.ED. A listener added through them and one added through
 * ED directly therefore land in the same tables and receive the same dispatches.
 */
using System;
using UnityEngine.Events;

/// <summary>
/// 全局事件派发
/// </summary>
public class GlobalED : SingletonTemplate<GlobalED>
{
    public class GlobalEvent
    {
        /// <summary>
        /// Constants for level-change and level-loading events, in the 74000xx range.
        /// </summary>
        public const int EVENT_CHANGE_LEVEL = 7400001;
        public const int EVENT_LEVEL_FINISH_LOADING = 7400002;
    }

    private EventDispatcher mED = new EventDispatcher();

    public EventDispatcher ED
    {
        get { return mED; }
    }

    public static void addListener(int eventId, UnityAction<BaseEvent> handler)
    {
        Singleton.ED.addListener(eventId, handler);
    }

    public static void addListener(Enum eventId, UnityAction<BaseEvent> handler)
    {
        Singleton.ED.addListener(eventId, handler);
    }

    public static void removeListener(int eventId, UnityAction<BaseEvent> handler)
    {
        Singleton.ED.removeListener(eventId, handler);
    }

    public static void removeListener(Enum eventId, UnityAction<BaseEvent> handler)
    {
        Singleton.ED.removeListener(eventId, handler);
    }

    public static void dispatchEvent(int eventId, object data = null)
    {
        Singleton.ED.dispatchEvent(eventId, data);
    }

    public static void dispatchEvent(Enum eventId, object data = null)
    {
        Singleton.ED.dispatchEvent(eventId, data);
    }
}
