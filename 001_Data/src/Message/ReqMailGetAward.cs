/*
 * Request message with one required 64-bit mail id at field 1, read and written by protobuf-net;
 * the nested MsgID enum carries 105003.
 */
namespace Message
{
    [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"ReqMailGetAward")]
    public class ReqMailGetAward : global::ProtoBuf.IExtensible
    {
        public ReqMailGetAward() {}
        
        private long _mailId;
        [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"mailId", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public long mailId
        {
            get { return _mailId; }
            set { _mailId = value; }
        }
        /// <summary>
        /// Keeps fields read from the stream that this class does not declare, so they are written
        /// back on a later serialize; it is created only when asked for with createIfMissing true.
        /// </summary>
        private global::ProtoBuf.IExtension extensionObject;
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
            { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
        
            [global::ProtoBuf.ProtoContract(Name=@"MsgID")]
            public enum MsgID
            {
                
                [global::ProtoBuf.ProtoEnum(Name=@"eMsgID", Value=105003)]
                eMsgID = 105003
            }
        
    }
}
