// Stand-in for the game's server: the wire format shared with the client's NetworkManager.
// Each message: 4-byte big-endian length (of what follows), 4-byte big-endian message id
// (the message class's MsgID.eMsgID), then the protobuf body.
using System;
using System.Collections.Generic;
using System.IO;
using System.Reflection;

namespace GameServer
{
    public static class Wire
    {
        static readonly Dictionary<int, Type> idToType = new Dictionary<int, Type>();
        static readonly Dictionary<Type, int> typeToId = new Dictionary<Type, int>();

        static Wire()
        {
            foreach (Type t in typeof(Message.ResPlayerInfo).Assembly.GetTypes())
            {
                if (t.Namespace != "Message" || t.IsNested) continue;
                Type idEnum = t.GetNestedType("MsgID");
                FieldInfo f = idEnum == null ? null : idEnum.GetField("eMsgID");
                if (f == null) continue;
                int id = Convert.ToInt32(f.GetValue(null));
                typeToId[t] = id;
                // Several classes may share an id; requests (Req*) win, since the server reads requests.
                if (!idToType.ContainsKey(id) || t.Name.StartsWith("Req")) idToType[id] = t;
            }
        }

        public static Type TypeOf(int id)
        {
            Type t;
            return idToType.TryGetValue(id, out t) ? t : null;
        }

        public static int IdOf(Type t)
        {
            return typeToId[t];
        }

        public static bool Read(Stream s, out int id, out byte[] body)
        {
            id = 0;
            body = null;
            byte[] head = new byte[8];
            if (!ReadFully(s, head, 8)) return false;
            int len = (head[0] << 24) | (head[1] << 16) | (head[2] << 8) | head[3];
            id = (head[4] << 24) | (head[5] << 16) | (head[6] << 8) | head[7];
            body = new byte[len - 4];
            return ReadFully(s, body, body.Length);
        }

        static bool ReadFully(Stream s, byte[] buf, int count)
        {
            int read = 0;
            while (read < count)
            {
                int n = s.Read(buf, read, count - read);
                if (n <= 0) return false;
                read += n;
            }
            return true;
        }

        public static void Write(Stream s, object msg)
        {
            byte[] body;
            using (MemoryStream ms = new MemoryStream())
            {
                ProtoBuf.Serializer.NonGeneric.Serialize(ms, msg);
                body = ms.ToArray();
            }
            int id = IdOf(msg.GetType());
            int len = body.Length + 4;
            byte[] frame = new byte[8 + body.Length];
            frame[0] = (byte)(len >> 24); frame[1] = (byte)(len >> 16); frame[2] = (byte)(len >> 8); frame[3] = (byte)len;
            frame[4] = (byte)(id >> 24); frame[5] = (byte)(id >> 16); frame[6] = (byte)(id >> 8); frame[7] = (byte)id;
            Buffer.BlockCopy(body, 0, frame, 8, body.Length);
            lock (s)
            {
                s.Write(frame, 0, frame.Length);
            }
        }

        public static object Decode(Type t, byte[] body)
        {
            using (MemoryStream ms = new MemoryStream(body))
            {
                return ProtoBuf.Serializer.NonGeneric.Deserialize(t, ms);
            }
        }
    }
}
