/*
 * Protobuf-net request with nothing to serialize besides preserved unknown fields; it is told
 * apart from others only by MsgID 101209.
 */
using System;
using ProtoBuf;

namespace Message
{
	[ProtoContract(Name=@"ReqCheckChronicle")]
	[Serializable]
	public class ReqCheckChronicle : IExtensible
	{
		public ReqCheckChronicle() {}
		
		private IExtension extensionObject;
		IExtension IExtensible.GetExtensionObject(bool createIfMissing)
		{ return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
		
		[ProtoContract(Name=@"MsgID")]
		public enum MsgID
		{
			
			[ProtoEnum(Name=@"eMsgID", Value=101209)]
			eMsgID = 101209
		}
	}
}
