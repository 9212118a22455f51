/*
 * Empty protobuf-net request message: with no declared fields, an instance serializes to nothing
 * unless its extension store kept unknown fields from an earlier read; its nested MsgID enum
 * carries 100210.
 */
namespace Message
{
    [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"ReqSelectStar")]
    public class ReqSelectStar : global::ProtoBuf.IExtensible
    {
        public ReqSelectStar() {}
        
        private global::ProtoBuf.IExtension extensionObject;
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
            { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
        
            [global::ProtoBuf.ProtoContract(Name=@"MsgID")]
            public enum MsgID
            {
                
                [global::ProtoBuf.ProtoEnum(Name=@"eMsgID", Value=100210)]
                eMsgID = 100210
            }
        
    }
}
