/*
 * Empty protobuf-net request message: it declares no fields, so an instance serializes to an empty
 * body unless its extension store kept unknown fields from an earlier read, and its nested MsgID
 * enum carries 100208.
 */
namespace Message
{
    [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"ReqCheckPlayerExist")]
    public class ReqCheckPlayerExist : global::ProtoBuf.IExtensible
    {
        public ReqCheckPlayerExist() {}
        
        private global::ProtoBuf.IExtension extensionObject;
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
            { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
        
            [global::ProtoBuf.ProtoContract(Name=@"MsgID")]
            public enum MsgID
            {
                
                [global::ProtoBuf.ProtoEnum(Name=@"eMsgID", Value=100208)]
                eMsgID = 100208
            }
        
    }
}
