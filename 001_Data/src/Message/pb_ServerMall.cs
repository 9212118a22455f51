/*
 * Declares two protobuf-net message types: MallItemInfo, an entry with an int id, an icon name,
 * nested ServerWordData content and three more ints, and ReqMallInfo, an empty request whose
 * nested MsgID enum carries 114101. MallItemInfo declares no MsgID enum of its own, unlike
 * ReqMallInfo.
 */
namespace Message
{
    [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"MallItemInfo")]
    public class MallItemInfo : global::ProtoBuf.IExtensible
    {
        public MallItemInfo() {}
        
        /// <summary>
        /// All six MallItemInfo fields are required, so each one is written on every serialize,
        /// even a price or count of 0.
        /// </summary>
        private int _id;
        [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"id", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public int id
        {
            get { return _id; }
            set { _id = value; }
        }
        private string _iconName;
        [global::ProtoBuf.ProtoMember(2, IsRequired = true, Name=@"iconName", DataFormat = global::ProtoBuf.DataFormat.Default)]
        public string iconName
        {
            get { return _iconName; }
            set { _iconName = value; }
        }
        /// <summary>
        /// Nested ServerWordData message written length-prefixed at field 3; it starts null until
        /// it is assigned or read.
        /// </summary>
        private ServerWordData _content;
        [global::ProtoBuf.ProtoMember(3, IsRequired = true, Name=@"content", DataFormat = global::ProtoBuf.DataFormat.Default)]
        public ServerWordData content
        {
            get { return _content; }
            set { _content = value; }
        }
        /// <summary>
        /// Plain int varint: a price of 100 fits in one byte, 200 needs two, and a negative price
        /// takes ten.
        /// </summary>
        private int _defaultPrice;
        [global::ProtoBuf.ProtoMember(4, IsRequired = true, Name=@"defaultPrice", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public int defaultPrice
        {
            get { return _defaultPrice; }
            set { _defaultPrice = value; }
        }
        private int _buyCount;
        [global::ProtoBuf.ProtoMember(5, IsRequired = true, Name=@"buyCount", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public int buyCount
        {
            get { return _buyCount; }
            set { _buyCount = value; }
        }
        private int _index;
        [global::ProtoBuf.ProtoMember(6, IsRequired = true, Name=@"index", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public int index
        {
            get { return _index; }
            set { _index = value; }
        }
        /// <summary>
        /// Keeps undeclared fields from a read so that they are written again on the next
        /// serialize.
        /// </summary>
        private global::ProtoBuf.IExtension extensionObject;
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
            { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }

    [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"ReqMallInfo")]
    public class ReqMallInfo : global::ProtoBuf.IExtensible
    {
        public ReqMallInfo() {}
        
        /// <summary>
        /// With no declared fields, a fresh instance serializes to an empty body; any other content
        /// comes only from unknown fields kept here.
        /// </summary>
        private global::ProtoBuf.IExtension extensionObject;
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
            { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
        
            [global::ProtoBuf.ProtoContract(Name=@"MsgID")]
            public enum MsgID
            {
                
                [global::ProtoBuf.ProtoEnum(Name=@"eMsgID", Value=114101)]
                eMsgID = 114101
            }
        
    }
}
