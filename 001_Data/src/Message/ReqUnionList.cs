/*
 * Has no data fields, so its body is empty except for unknown fields kept in the extension object;
 * its message id is 101191.
 */
using System;
using ProtoBuf;

namespace Message
{
	[ProtoContract(Name=@"ReqUnionList")]
	[Serializable]
	public class ReqUnionList : IExtensible
	{
		public ReqUnionList() {}
		
		private IExtension extensionObject;
		IExtension IExtensible.GetExtensionObject(bool createIfMissing)
		{ return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
		
		[ProtoContract(Name=@"MsgID")]
		public enum MsgID
		{
			
			[ProtoEnum(Name=@"eMsgID", Value=101191)]
			eMsgID = 101191
		}
	}
}
