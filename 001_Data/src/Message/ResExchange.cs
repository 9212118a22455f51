using System;
using ProtoBuf;

namespace Message
{
	[ProtoContract(Name=@"ResExchange")]
	[Serializable]
	public class ResExchange : IExtensible
	{
		public ResExchange() {}
		
		private IExtension extensionObject;
		IExtension IExtensible.GetExtensionObject(bool createIfMissing)
		{ return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
		
		[ProtoContract(Name=@"MsgID")]
		public enum MsgID
		{
			
			[ProtoEnum(Name=@"eMsgID", Value=101153)]
			eMsgID = 101153
		}
	}
}
