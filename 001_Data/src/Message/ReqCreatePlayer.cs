/*
 * Request message holding a user name, two int star ids and an optional white-list key, which
 * protobuf-net reads and writes by the field numbers in their ProtoMember attributes; the nested
 * MsgID enum carries 100209.
 */
namespace Message
{
    [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"ReqCreatePlayer")]
    public class ReqCreatePlayer : global::ProtoBuf.IExtensible
    {
        public ReqCreatePlayer() {}
        
        private string _userName;
        [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"userName", DataFormat = global::ProtoBuf.DataFormat.Default)]
        public string userName
        {
            get { return _userName; }
            set { _userName = value; }
        }
        private int _starId;
        /// <summary>
        /// TwosComplement writes the int as a plain varint, so a non-negative id such as 5 takes
        /// one byte but any negative id takes ten.
        /// </summary>
        [global::ProtoBuf.ProtoMember(2, IsRequired = true, Name=@"starId", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public int starId
        {
            get { return _starId; }
            set { _starId = value; }
        }
        /// <summary>
        /// Starts as empty, and the DefaultValue is also empty, so an empty key is left off the
        /// wire and a message without field 3 reads back as empty rather than null.
        /// </summary>
        private string _whiteListKey = "";
        [global::System.ComponentModel.DefaultValue("")]
        [global::ProtoBuf.ProtoMember(3, IsRequired = false, Name=@"whiteListKey", DataFormat = global::ProtoBuf.DataFormat.Default)]
        public string whiteListKey
        {
            get { return _whiteListKey; }
            set { _whiteListKey = value; }
        }
        private int _recommendedStarId;
        /// <summary>
        /// Required like fields 1 and 2, so it is written on every serialize, even when it is 0.
        /// </summary>
        [global::ProtoBuf.ProtoMember(4, IsRequired = true, Name=@"recommendedStarId", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public int recommendedStarId
        {
            get { return _recommendedStarId; }
            set { _recommendedStarId = value; }
        }
        private global::ProtoBuf.IExtension extensionObject;
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
            { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
        
            [global::ProtoBuf.ProtoContract(Name=@"MsgID")]
            public enum MsgID
            {
                
                [global::ProtoBuf.ProtoEnum(Name=@"eMsgID", Value=100209)]
                eMsgID = 100209
            }
        
    }
}
