/*
 * Protobuf-net request that carries a user id and an agree flag, numbered 101141. Each field is
 * optional, so a zero id or a false flag is omitted from the encoded bytes and is read back as
 * that same default.
 */
using System;
using ProtoBuf;

namespace Message
{
	[ProtoContract(Name=@"ReqAgreeUserIntoUnion")]
	[Serializable]
	public class ReqAgreeUserIntoUnion : IExtensible
	{
		public ReqAgreeUserIntoUnion() {}
		
		private long _userId = default(long);
		[ProtoMember(1, IsRequired = false, Name=@"userId", DataFormat = DataFormat.TwosComplement)]
		[System.ComponentModel.DefaultValue(default(long))]
		public long userId
		{
			get { return _userId; }
			set { _userId = value; }
		}
		/// <summary>
		/// Because false is the default, a refusal sends only field 1, and the receiver cannot tell
		/// it apart from a message that never set isAgree.
		/// </summary>
		private bool _isAgree = default(bool);
		[ProtoMember(2, IsRequired = false, Name=@"isAgree", DataFormat = DataFormat.Default)]
		[System.ComponentModel.DefaultValue(default(bool))]
		public bool isAgree
		{
			get { return _isAgree; }
			set { _isAgree = value; }
		}
		private IExtension extensionObject;
		IExtension IExtensible.GetExtensionObject(bool createIfMissing)
		{ return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
		
		[ProtoContract(Name=@"MsgID")]
		public enum MsgID
		{
			
			[ProtoEnum(Name=@"eMsgID", Value=101141)]
			eMsgID = 101141
		}
	}
}
