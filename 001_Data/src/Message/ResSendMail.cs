/*
 * Reply message with one required int result at field 1, the same shape as ResCreatePlayer; only
 * its nested MsgID value, 105006, tells the two types apart.
 */
namespace Message
{
    [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"ResSendMail")]
    public class ResSendMail : global::ProtoBuf.IExtensible
    {
        public ResSendMail() {}
        
        /// <summary>
        /// Always written, so a result of 0 still adds two bytes to the body: one key byte for
        /// field 1 and one value byte.
        /// </summary>
        private int _res;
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
                
                [global::ProtoBuf.ProtoEnum(Name=@"eMsgID", Value=105006)]
                eMsgID = 105006
            }
        
    }
}
