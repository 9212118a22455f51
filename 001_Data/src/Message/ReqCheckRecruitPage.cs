/*
 * Protobuf-net request that declares no fields, so serialization produces an empty body. Its
 * identity rests on MsgID 101126 alone.
 */
using System;
using ProtoBuf;

namespace Message
{
	[ProtoContract(Name=@"ReqCheckRecruitPage")]
	[Serializable]
	public class ReqCheckRecruitPage : IExtensible
	{
		public ReqCheckRecruitPage() {}
		
		private IExtension extensionObject;
		IExtension IExtensible.GetExtensionObject(bool createIfMissing)
		{ return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
		
		[ProtoContract(Name=@"MsgID")]
		public enum MsgID
		{
			
			[ProtoEnum(Name=@"eMsgID", Value=101126)]
			eMsgID = 101126
		}
	}
}
