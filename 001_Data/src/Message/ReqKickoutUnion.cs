using System;
using ProtoBuf;

namespace Message
{
	/// <summary>
	/// A protobuf-net request with message number 101129 that carries one user id. When the id is 0
	/// it equals the default, so nothing is written and the body is empty.
	/// </summary>
	[ProtoContract(Name=@"ReqKickoutUnion")]
	[Serializable]
	public class ReqKickoutUnion : IExtensible
	{
		public ReqKickoutUnion() {}
		
		private long _userId = default(long);
		[ProtoMember(1, IsRequired = false, Name=@"userId", DataFormat = DataFormat.TwosComplement)]
		[System.ComponentModel.DefaultValue(default(long))]
		public long userId
		{
			get { return _userId; }
			set { _userId = value; }
		}
		private IExtension extensionObject;
		IExtension IExtensible.GetExtensionObject(bool createIfMissing)
		{ return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
		
		[ProtoContract(Name=@"MsgID")]
		public enum MsgID
		{
			
			[ProtoEnum(Name=@"eMsgID", Value=101129)]
			eMsgID = 101129
		}
	}
}
