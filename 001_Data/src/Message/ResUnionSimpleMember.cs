/*
 * Reply contract with no declared fields: a fresh instance encodes to an empty body, and any
 * fields received are kept in the extension storage. Its MsgID constant identifies the message.
 */
using System;
using ProtoBuf;

namespace Message
{
	[ProtoContract(Name=@"ResUnionSimpleMember")]
	[Serializable]
	public class ResUnionSimpleMember : IExtensible
	{
		public ResUnionSimpleMember() {}
		
		private IExtension extensionObject;
		IExtension IExtensible.GetExtensionObject(bool createIfMissing)
		{ return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
		
		[ProtoContract(Name=@"MsgID")]
		public enum MsgID
		{
			
			[ProtoEnum(Name=@"eMsgID", Value=101137)]
			eMsgID = 101137
		}
	}
}
