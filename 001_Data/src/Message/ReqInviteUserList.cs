/*
 * A request with no fields, so its body serializes to zero bytes and only its message number,
 * 101158, identifies it.
 */
using System;
using ProtoBuf;

namespace Message
{
	[ProtoContract(Name=@"ReqInviteUserList")]
	[Serializable]
	public class ReqInviteUserList : IExtensible
	{
		public ReqInviteUserList() {}
		
		private IExtension extensionObject;
		IExtension IExtensible.GetExtensionObject(bool createIfMissing)
		{ return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
		
		[ProtoContract(Name=@"MsgID")]
		public enum MsgID
		{
			
			[ProtoEnum(Name=@"eMsgID", Value=101158)]
			eMsgID = 101158
		}
	}
}
