/*
 * Holds no data fields and encodes to an empty body unless unknown fields were kept from an
 * earlier read; its message id is 101183.
 */
using System;
using ProtoBuf;

namespace Message
{
	[ProtoContract(Name=@"ReqTerritory")]
	[Serializable]
	public class ReqTerritory : IExtensible
	{
		public ReqTerritory() {}
		
		private IExtension extensionObject;
		IExtension IExtensible.GetExtensionObject(bool createIfMissing)
		{ return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
		
		[ProtoContract(Name=@"MsgID")]
		public enum MsgID
		{
			
			[ProtoEnum(Name=@"eMsgID", Value=101183)]
			eMsgID = 101183
		}
	}
}
