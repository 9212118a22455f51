/*
 * Reply message with a single required int result at field 1; the nested MsgID enum carries
 * 100109.
 */
namespace Message
{
    [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"ResCreatePlayer")]
    public class ResCreatePlayer : global::ProtoBuf.IExtensible
    {
        public ResCreatePlayer() {}
        
        private int _res;
        /// <summary>
        /// Written on every serialize because it is required, so a result of 0 is still sent; a
        /// negative result such as -1 costs ten bytes as a two's-complement varint.
        /// </summary>
        [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"res", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public int res
        {
            get { return _res; }
            set { _res = value; }
        }
        private global::ProtoBuf.IExtension extensionObject;
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
            { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
        
            [global::ProtoBuf.ProtoContract(Name=@"MsgID")]
            public enum MsgID
            {
                
                [global::ProtoBuf.ProtoEnum(Name=@"eMsgID", Value=100109)]
                eMsgID = 100109
            }
        
    }
}
