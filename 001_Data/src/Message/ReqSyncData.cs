/*
 * Has no data fields, so an instance serializes to an empty body apart from any unknown fields
 * kept in its extension object; its message id is 101180.
 */
using System;
using ProtoBuf;

namespace Message
{
	[ProtoContract(Name=@"ReqSyncData")]
	[Serializable]
	public class ReqSyncData : IExtensible
	{
		public ReqSyncData() {}
		
		private IExtension extensionObject;
		IExtension IExtensible.GetExtensionObject(bool createIfMissing)
		{ return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
		
		[ProtoContract(Name=@"MsgID")]
		public enum MsgID
		{
			
			[ProtoEnum(Name=@"eMsgID", Value=101180)]
			eMsgID = 101180
		}
	}
}
