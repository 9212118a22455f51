/*
 * Declares no data members, so its encoded body is empty except for retained unknown fields; its
 * id is 101182 in MsgID.
 */
using System;
using ProtoBuf;

namespace Message
{
	[ProtoContract(Name=@"ReqTax")]
	[Serializable]
	public class ReqTax : IExtensible
	{
		public ReqTax() {}
		
		private IExtension extensionObject;
		IExtension IExtensible.GetExtensionObject(bool createIfMissing)
		{ return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
		
		[ProtoContract(Name=@"MsgID")]
		public enum MsgID
		{
			
			[ProtoEnum(Name=@"eMsgID", Value=101182)]
			eMsgID = 101182
		}
	}
}
