using System;
using ProtoBuf;

namespace Message
{
	/// <summary>
	/// A request with no fields, identified only by message number 101166. It serializes to an
	/// empty body.
	/// </summary>
	[ProtoContract(Name=@"ReqPersonalRank")]
	[Serializable]
	public class ReqPersonalRank : IExtensible
	{
		public ReqPersonalRank() {}
		
		private IExtension extensionObject;
		IExtension IExtensible.GetExtensionObject(bool createIfMissing)
		{ return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
		
		[ProtoContract(Name=@"MsgID")]
		public enum MsgID
		{
			
			[ProtoEnum(Name=@"eMsgID", Value=101166)]
			eMsgID = 101166
		}
	}
}
