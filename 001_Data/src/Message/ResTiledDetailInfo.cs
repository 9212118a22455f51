using System;
using ProtoBuf;

namespace Message
{
	[ProtoContract(Name=@"ResTiledDetailInfo")]
	[Serializable]
	public class ResTiledDetailInfo : IExtensible
	{
		public ResTiledDetailInfo() {}
		
		private IExtension extensionObject;
		IExtension IExtensible.GetExtensionObject(bool createIfMissing)
		{ return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
		
		[ProtoContract(Name=@"MsgID")]
		public enum MsgID
		{
			
			[ProtoEnum(Name=@"eMsgID", Value=101186)]
			eMsgID = 101186
		}
	}
}
