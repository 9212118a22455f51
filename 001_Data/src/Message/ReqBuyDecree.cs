/*
 * A message with no fields: encoding it carries only the extension object's unknown fields, if
 * any, and the nested enum pairs the type with 101113.
 */
using System;
using ProtoBuf;

namespace Message
{
	[ProtoContract(Name=@"ReqBuyDecree")]
	[Serializable]
	public class ReqBuyDecree : IExtensible
	{
		public ReqBuyDecree() {}
		
		private IExtension extensionObject;
		IExtension IExtensible.GetExtensionObject(bool createIfMissing)
		{ return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
		
	  [ProtoContract(Name=@"MsgID")]
		public enum MsgID
		{
			
			[ProtoEnum(Name=@"eMsgID", Value=101113)]
			eMsgID = 101113
		}
	}
}
