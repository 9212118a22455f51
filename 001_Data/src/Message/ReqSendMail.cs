/*
 * Request message carrying a user name, a 64-bit union id and a text body as required fields 1 to
 * 3 for protobuf-net; the nested MsgID enum carries 105005, while ResSendMail carries 105006.
 */
namespace Message
{
    [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"ReqSendMail")]
    public class ReqSendMail : global::ProtoBuf.IExtensible
    {
        public ReqSendMail() {}
        
        /// <summary>
        /// IsRequired makes protobuf-net write the field on every serialize, even when it holds its
        /// default, unlike optional fields, which are skipped while they equal their DefaultValue.
        /// </summary>
        private string _userName;
        [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"userName", DataFormat = global::ProtoBuf.DataFormat.Default)]
        public string userName
        {
            get { return _userName; }
            set { _userName = value; }
        }
        /// <summary>
        /// Encoded as a plain varint, so ids from 0 to 127 fit in one byte, while a negative id
        /// always costs ten bytes.
        /// </summary>
        private long _unionId;
        [global::ProtoBuf.ProtoMember(2, IsRequired = true, Name=@"unionId", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public long unionId
        {
            get { return _unionId; }
            set { _unionId = value; }
        }
        private string _content;
        [global::ProtoBuf.ProtoMember(3, IsRequired = true, Name=@"content", DataFormat = global::ProtoBuf.DataFormat.Default)]
        public string content
        {
            get { return _content; }
            set { _content = value; }
        }
        private global::ProtoBuf.IExtension extensionObject;
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
            { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
        
            [global::ProtoBuf.ProtoContract(Name=@"MsgID")]
            public enum MsgID
            {
                
                [global::ProtoBuf.ProtoEnum(Name=@"eMsgID", Value=105005)]
                eMsgID = 105005
            }
        
    }
}
