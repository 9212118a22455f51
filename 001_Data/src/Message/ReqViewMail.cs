/*
 * Request message with a single required 64-bit mail id at field 1, the same shape as
 * ReqMailGetAward; only its MsgID value, 105001, tells the two apart.
 */
namespace Message
{
    [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"ReqViewMail")]
    public class ReqViewMail : global::ProtoBuf.IExtensible
    {
        public ReqViewMail() {}
        
        private long _mailId;
        [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"mailId", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public long mailId
        {
            get { return _mailId; }
            set { _mailId = value; }
        }
        /// <summary>
        /// Holds fields from the stream that this class does not declare so that re-serializing
        /// writes them back; it stays null until GetExtensionObject is called with createIfMissing
        /// true.
        /// </summary>
        private global::ProtoBuf.IExtension extensionObject;
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
            { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
        
            [global::ProtoBuf.ProtoContract(Name=@"MsgID")]
            public enum MsgID
            {
                
                [global::ProtoBuf.ProtoEnum(Name=@"eMsgID", Value=105001)]
                eMsgID = 105001
            }
        
    }
}
