/*
 * Static front end that routes messages keyed by MessageKey through one shared MessageHandler.
 * Each enum value maps to the text of its Description attribute, and that string is the key used
 * for adding, removing and broadcasting. The handler exists only after init has run through the
 * service interface, which also registers a test handler.
 */
using System;
using System.ComponentModel;
using System.Reflection;
using UnityEngine;

/// <summary>
/// 只做消息分发

/// </summary>
public class Messager : IServiceHandler {
    #region API
    /// <summary>
    /// Null handlers are dropped before they reach the handler table.
    /// </summary>
    public static void Add(MessageKey key, Action<MessageReceiver> handler) {
        if (handler == null) return;
        Handler.Add(GetKeyFromEnum(key), handler);
    }

    public static void Remove(MessageKey key, Action<MessageReceiver> handler) {
        if (handler == null) return;
        Handler.Remove(GetKeyFromEnum(key), handler);
    }

    /// <summary>
    /// 会导致无法发送，针对发送放处理
    /// </summary>
    public static void RemoveAll(MessageKey key) {
        Handler.RemoveAll(GetKeyFromEnum(key));
    }

    public static void Broadcast(MessageKey key, MessageReceiver param) {
        Handler.Broadcast(GetKeyFromEnum(key), param);
    }

    #endregion API

    /// <summary>
    /// 获取枚举定义的字符串名称
    /// </summary>
    public static string GetKeyFromEnum(MessageKey key) {
        // Finds the enum field by its name through reflection. A value without a Description
        // attribute leaves dna null, so reading Description throws NullReferenceException.
        var sys = typeof (MessageKey);
        FieldInfo fi = sys.GetField(key.ToString());
        var dna = (DescriptionAttribute)Attribute.GetCustomAttribute(fi, typeof (DescriptionAttribute));
        return dna.Description;
    }

    /// <summary>
    /// 初始化Messager
    /// </summary>
    void IService.init() {
        Handler = new MessageHandler();

        Handler.Add(GlobalMessageDefine.MessageCustomTest, testHandler);
    }
    static void testHandler(MessageReceiver param) {
    }

    #region 服务管理

    /// <summary>
    /// 已注册的服务管理器
    /// </summary>
    static MessageHandler Handler;
    #endregion 服务管理

}
