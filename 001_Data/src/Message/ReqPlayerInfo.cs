using System;
using ProtoBuf;

namespace Message
{
	/// <summary>
	/// A protobuf-net request with no fields and the number 101168. It writes no bytes for its
	/// body.
	/// </summary>
	[ProtoContract(Name=@"ReqPlayerInfo")]
	[Serializable]
	public class ReqPlayerInfo : IExtensible
	{
		public ReqPlayerInfo() {}
		
		private IExtension extensionObject;
		IExtension IExtensible.GetExtensionObject(bool createIfMissing)
		{ return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
		
		[ProtoContract(Name=@"MsgID")]
		public enum MsgID
		{
			
			[ProtoEnum(Name=@"eMsgID", Value=101168)]
			eMsgID = 101168
		}
	}
}
