using System;
using ProtoBuf;

namespace Message
{
	/// <summary>
	/// A request with no fields whose message number is 101173. Nothing is written for its body.
	/// </summary>
	[ProtoContract(Name=@"ReqQuitUnion")]
	[Serializable]
	public class ReqQuitUnion : IExtensible
	{
		public ReqQuitUnion() {}
		
		private IExtension extensionObject;
		IExtension IExtensible.GetExtensionObject(bool createIfMissing)
		{ return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
		
		[ProtoContract(Name=@"MsgID")]
		public enum MsgID
		{
			
			[ProtoEnum(Name=@"eMsgID", Value=101173)]
			eMsgID = 101173
		}
	}
}
