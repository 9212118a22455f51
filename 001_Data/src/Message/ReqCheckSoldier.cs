/*
 * Field-less protobuf-net request, numbered 101147. Apart from any unknown fields kept from
 * deserialization, it encodes to nothing.
 */
using System;
using ProtoBuf;

namespace Message
{
	[ProtoContract(Name=@"ReqCheckSoldier")]
	[Serializable]
	public class ReqCheckSoldier : IExtensible
	{
		public ReqCheckSoldier() {}
		
		private IExtension extensionObject;
		IExtension IExtensible.GetExtensionObject(bool createIfMissing)
		{ return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
		
		[ProtoContract(Name=@"MsgID")]
		public enum MsgID
		{
			
			[ProtoEnum(Name=@"eMsgID", Value=101147)]
			eMsgID = 101147
		}
	}
}
