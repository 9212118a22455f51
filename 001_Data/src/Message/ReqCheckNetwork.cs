/*
 * Empty protobuf-net request, numbered 101125 in its nested MsgID enum. With no declared members,
 * it writes zero body bytes.
 */
using System;
using ProtoBuf;

namespace Message
{
	[ProtoContract(Name=@"ReqCheckNetwork")]
	[Serializable]
	public class ReqCheckNetwork : IExtensible
	{
		public ReqCheckNetwork() {}
		
		private IExtension extensionObject;
		IExtension IExtensible.GetExtensionObject(bool createIfMissing)
		{ return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
		
		[ProtoContract(Name=@"MsgID")]
		public enum MsgID
		{
			
			[ProtoEnum(Name=@"eMsgID", Value=101125)]
			eMsgID = 101125
		}
	}
}
