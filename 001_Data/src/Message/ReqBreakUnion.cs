/*
 * Empty protobuf-net request. It declares no fields, so its encoded body is zero bytes and only
 * the MsgID value 101145 identifies it.
 */
using System;
using ProtoBuf;

namespace Message
{
	[ProtoContract(Name=@"ReqBreakUnion")]
	[Serializable]
	public class ReqBreakUnion : IExtensible
	{
		public ReqBreakUnion() {}
		
		private IExtension extensionObject;
		IExtension IExtensible.GetExtensionObject(bool createIfMissing)
		{ return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
		
		[ProtoContract(Name=@"MsgID")]
		public enum MsgID
		{
			
			[ProtoEnum(Name=@"eMsgID", Value=101145)]
			eMsgID = 101145
		}
	}
}
