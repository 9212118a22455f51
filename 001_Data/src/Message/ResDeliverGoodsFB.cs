using System;
using ProtoBuf;

namespace Message
{
	[ProtoContract(Name=@"ResDeliverGoodsFB")]
	[Serializable]
	public class ResDeliverGoodsFB : IExtensible
	{
		public ResDeliverGoodsFB() {}
		
		private IExtension extensionObject;
		IExtension IExtensible.GetExtensionObject(bool createIfMissing)
		{ return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
		
		[ProtoContract(Name=@"MsgID")]
		public enum MsgID
		{
			
			[ProtoEnum(Name=@"eMsgID", Value=114105)]
			eMsgID = 114105
		}
	}
}
