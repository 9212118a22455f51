/*
 * Routes server messages to handlers. Receivers register handlers per message type, keyed by the
 * id MsgIdMap gives that type. dispatch unlocks the screen for the incoming id, then calls every
 * handler registered for it. Controller<T> is the singleton base: its constructor runs Init and
 * then initService, where subclasses register receivers, and its sendMessage goes through
 * ConnectManager.send.
 */
using System;
using System.Collections.Generic;

/// <summary>
/// 控制器的公共部分: 服务器消息的分发表和控制器发出的事件号
/// </summary>
public class Controller
{
    public enum AciveEventID
    {
        updateActiveNotice = EventId.onActivityAddOrModify,
        removeActive = EventId.onActivityRemove
    }

    public enum CommonEventID
    {
        updateResource = EventId.onUpdateRes,
        updateUnionRelation = EventId.onUnionRelationChanged,
        updateTiltanRF = EventId.occupyUnionNotice,
        UNION_MARK_NOTICE = EventId.onUnionMarkChanged,
        uiRefreshInviteMeUnion = EventId.onUnionInviteMeNotice,
        uiRefreshValidateInfo = EventId.onUserApplyUniomNotice,
        uiRefreshSoldierInfo = EventId.onUpdateSoldier,
        mailRefresh = EventId.NewMailRefresh,
        mailNotice = EventId.MailRefreshView
    }

    static Dictionary<int, List<Action<RMessage>>> receivers = new Dictionary<int, List<Action<RMessage>>>();

    public static void addReceiver(Type msgType, Action<RMessage> handler)
    {
        int id = MsgIdMap.getId(msgType);
        List<Action<RMessage>> list;
        if (!receivers.TryGetValue(id, out list))
        {
            list = new List<Action<RMessage>>();
            receivers[id] = list;
        }
        // Registering the same delegate twice has no effect, so each handler runs once per
        // message.
        if (!list.Contains(handler))
        {
            list.Add(handler);
        }
    }

    public static void removeReceiver(Type msgType, Action<RMessage> handler)
    {
        List<Action<RMessage>> list;
        if (receivers.TryGetValue(MsgIdMap.getId(msgType), out list))
        {
            list.Remove(handler);
        }
    }

    /// <summary>
    /// 在游戏线程里把收到的消息交给登记了该消息的接收者
    /// </summary>
    public static void dispatch(RMessage msg)
    {
        SingletonEx<Common_SecCtr>.Singleton.LockScreen(false, msg.msgId);
        List<Action<RMessage>> list;
        // A message with no handler is only logged, after the screen unlock.
        if (!receivers.TryGetValue(msg.msgId, out list) || list.Count == 0)
        {
            Logger.dbg("no receiver for message " + msg.msgId);
            return;
        }
        // Iterates over a copy, so handlers can add or remove receivers during dispatch without
        // breaking the loop.
        foreach (Action<RMessage> handler in list.ToArray())
        {
            handler(msg);
        }
    }
}

/// <summary>
/// 控制器基类: 单例, 创建时初始化并登记它要接收的服务器消息
/// </summary>
public class Controller<T> : SingletonEx<T> where T : Controller<T>, new()
{
    public Controller()
    {
        // Both calls run inside the constructor, so a controller's receivers are registered as
        // soon as its singleton is first created.
        Init();
        initService();
    }

    public virtual void Init()
    {
    }

    public virtual void initService()
    {
    }

    public void addMsgReceiver<M>(Action<RMessage> handler)
    {
        Controller.addReceiver(typeof(M), handler);
    }

    public void removeMsgReceiver<M>(Action<RMessage> handler)
    {
        Controller.removeReceiver(typeof(M), handler);
    }

    public void sendMessage<M>(M msg)
    {
        SingletonTemplate<ConnectManager>.Singleton.send(msg);
    }
}
