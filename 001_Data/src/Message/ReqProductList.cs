using System;
using ProtoBuf;

namespace Message
{
	/// <summary>
	/// A field-less request with message number 114109, in the same range as the payment request.
	/// Its body is empty on the wire.
	/// </summary>
	[ProtoContract(Name=@"ReqProductList")]
	[Serializable]
	public class ReqProductList : IExtensible
	{
		public ReqProductList() {}
		
		private IExtension extensionObject;
		IExtension IExtensible.GetExtensionObject(bool createIfMissing)
		{ return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
		
		[ProtoContract(Name=@"MsgID")]
		public enum MsgID
		{
			
			[ProtoEnum(Name=@"eMsgID", Value=114109)]
			eMsgID = 114109
		}
	}
}
