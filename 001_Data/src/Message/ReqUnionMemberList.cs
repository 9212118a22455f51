/*
 * Declares no data members and serializes to an empty body unless unknown fields were retained;
 * its message id is 101134.
 */
using System;
using ProtoBuf;

namespace Message
{
	[ProtoContract(Name=@"ReqUnionMemberList")]
	[Serializable]
	public class ReqUnionMemberList : IExtensible
	{
		public ReqUnionMemberList() {}
		
		private IExtension extensionObject;
		IExtension IExtensible.GetExtensionObject(bool createIfMissing)
		{ return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
		
		[ProtoContract(Name=@"MsgID")]
		public enum MsgID
		{
			
			[ProtoEnum(Name=@"eMsgID", Value=101134)]
			eMsgID = 101134
		}
	}
}
