/*
 * A protobuf-net request with message number 101157 that names a user by a 64-bit id and a name
 * string. Both fields are optional and are skipped while they hold their defaults.
 */
using System;
using ProtoBuf;

namespace Message
{
	[ProtoContract(Name=@"ReqInviteUserIntoUnion")]
	[Serializable]
	public class ReqInviteUserIntoUnion : IExtensible
	{
		public ReqInviteUserIntoUnion() {}
		
		private long _userId = default(long);
		[ProtoMember(1, IsRequired = false, Name=@"userId", DataFormat = DataFormat.TwosComplement)]
		[System.ComponentModel.DefaultValue(default(long))]
		public long userId
		{
			get { return _userId; }
			set { _userId = value; }
		}
		/// <summary>
		/// Starts as an empty string, so reads never return null when field 2 is absent. An empty
		/// or null value is not written.
		/// </summary>
		private string _userName = "";
		[ProtoMember(2, IsRequired = false, Name=@"userName", DataFormat = DataFormat.Default)]
		[System.ComponentModel.DefaultValue("")]
		public string userName
		{
			get { return _userName; }
			set { _userName = value; }
		}
		private IExtension extensionObject;
		IExtension IExtensible.GetExtensionObject(bool createIfMissing)
		{ return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
		
		[ProtoContract(Name=@"MsgID")]
		public enum MsgID
		{
			
			[ProtoEnum(Name=@"eMsgID", Value=101157)]
			eMsgID = 101157
		}
	}
}
