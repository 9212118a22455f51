using System;
using ProtoBuf;

namespace Message
{
	/// <summary>
	/// A protobuf-net request without fields, numbered 101251. Its serialized body is empty.
	/// </summary>
	[ProtoContract(Name=@"ReqRank")]
	[Serializable]
	public class ReqRank : IExtensible
	{
		public ReqRank() {}
		
		private IExtension extensionObject;
		IExtension IExtensible.GetExtensionObject(bool createIfMissing)
		{ return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
		
		[ProtoContract(Name=@"MsgID")]
		public enum MsgID
		{
			
			[ProtoEnum(Name=@"eMsgID", Value=101251)]
			eMsgID = 101251
		}
	}
}
