/*
 * Protobuf-net request without declared fields, numbered 101202 in its nested MsgID enum. Its
 * serialized form is an empty body.
 */
using System;
using ProtoBuf;

namespace Message
{
	[ProtoContract(Name=@"ReqConfigReloadCount")]
	[Serializable]
	public class ReqConfigReloadCount : IExtensible
	{
		public ReqConfigReloadCount() {}
		
		private IExtension extensionObject;
		IExtension IExtensible.GetExtensionObject(bool createIfMissing)
		{ return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
		
		[ProtoContract(Name=@"MsgID")]
		public enum MsgID
		{
			
			[ProtoEnum(Name=@"eMsgID", Value=101202)]
			eMsgID = 101202
		}
	}
}
