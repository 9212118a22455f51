/*
 * Wraps a received message id and protobuf body, and maps ids to message classes. MsgIdMap scans
 * this assembly on its first lookup for top-level Message classes whose nested MsgID enum has an
 * eMsgID field. deserialize reads the body into the requested type with protobuf-net.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Reflection;

/// <summary>
/// 收到的一条服务器消息: 消息号 + protobuf 消息体
/// </summary>
public class RMessage
{
    public int msgId;
    public byte[] body;

    public RMessage(int msgId, byte[] body)
    {
        this.msgId = msgId;
        this.body = body;
    }

    public Type msgType
    {
        get { return MsgIdMap.getType(msgId); }
    }
}

public static class RMessageExtension
{
    public static T deserialize<T>(this RMessage msg)
    {
        using (MemoryStream ms = new MemoryStream(msg.body))
        {
            return ProtoBuf.Serializer.Deserialize<T>(ms);
        }
    }
}

/// <summary>
/// 消息号与消息类的对应表, 取自 Message 命名空间中各消息类内嵌的 MsgID 枚举
/// </summary>
public static class MsgIdMap
{
    static Dictionary<int, Type> idToType;
    static Dictionary<Type, int> typeToId;

    static void build()
    {
        idToType = new Dictionary<int, Type>();
        typeToId = new Dictionary<Type, int>();
        foreach (Type t in typeof(MsgIdMap).Assembly.GetTypes())
        {
            // Nested types are skipped, so the MsgID enums themselves are never registered.
            if (t.Namespace != "Message" || t.IsNested)
            {
                continue;
            }
            Type idEnum = t.GetNestedType("MsgID");
            if (idEnum == null || !idEnum.IsEnum)
            {
                continue;
            }
            FieldInfo f = idEnum.GetField("eMsgID");
            if (f == null)
            {
                continue;
            }
            int id = Convert.ToInt32(f.GetValue(null));
            typeToId[t] = id;
            // When two classes share an id, the first one found keeps the id-to-type entry, while
            // each class still gets its own type-to-id entry.
            if (!idToType.ContainsKey(id))
            {
                idToType[id] = t;
            }
        }
    }

    public static int getId(Type t)
    {
        if (typeToId == null) build();
        int id;
        // An unknown type gives 0; an unknown id in getType gives null.
        return typeToId.TryGetValue(t, out id) ? id : 0;
    }

    public static Type getType(int id)
    {
        if (idToType == null) build();
        Type t;
        return idToType.TryGetValue(id, out t) ? t : null;
    }
}
