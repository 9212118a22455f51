/*
 * Protobuf-net request with no declared fields; its serialized body is empty, and it is
 * distinguished only by MsgID 101118.
 */
using System;
using ProtoBuf;

namespace Message
{
	[ProtoContract(Name=@"ReqCancelQueue")]
	[Serializable]
	public class ReqCancelQueue : IExtensible
	{
		public ReqCancelQueue() {}
		
		private IExtension extensionObject;
		IExtension IExtensible.GetExtensionObject(bool createIfMissing)
		{ return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
		
		[ProtoContract(Name=@"MsgID")]
		public enum MsgID
		{
			
			[ProtoEnum(Name=@"eMsgID", Value=101118)]
			eMsgID = 101118
		}
	}
}
