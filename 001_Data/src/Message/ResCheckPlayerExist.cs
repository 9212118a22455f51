/*
 * Reply message with an optional user name and a repeated list of StarInfo entries; protobuf-net
 * fills that list in place while reading, and the nested MsgID enum carries 100108.
 */
namespace Message
{
    [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"ResCheckPlayerExist")]
    public class ResCheckPlayerExist : global::ProtoBuf.IExtensible
    {
        public ResCheckPlayerExist() {}
        
        /// <summary>
        /// Empty string is both the start value and the DefaultValue, so an empty name is not
        /// written and a reply without field 1 reads as empty, not null.
        /// </summary>
        private string _userName = "";
        [global::System.ComponentModel.DefaultValue("")]
        [global::ProtoBuf.ProtoMember(1, IsRequired = false, Name=@"userName", DataFormat = global::ProtoBuf.DataFormat.Default)]
        public string userName
        {
            get { return _userName; }
            set { _userName = value; }
        }
        /// <summary>
        /// Created once and given no setter: protobuf-net adds one StarInfo for each field-2 entry
        /// it reads, and an empty list writes nothing, so zero stars and an absent field look the
        /// same.
        /// </summary>
        private readonly global::System.Collections.Generic.List<StarInfo> _stars = new global::System.Collections.Generic.List<StarInfo>();
        [global::ProtoBuf.ProtoMember(2, Name=@"stars", DataFormat = global::ProtoBuf.DataFormat.Default)]
        public global::System.Collections.Generic.List<StarInfo> stars
        {
            get { return _stars; }
        }

        private global::ProtoBuf.IExtension extensionObject;
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
            { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
        
            [global::ProtoBuf.ProtoContract(Name=@"MsgID")]
            public enum MsgID
            {
                
                [global::ProtoBuf.ProtoEnum(Name=@"eMsgID", Value=100108)]
                eMsgID = 100108
            }
        
    }
}
