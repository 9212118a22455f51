/*
 * Holds a user summary with a required id and name and an optional union string; it is the element
 * type of BlackListNotice's list.
 */
using System;
using ProtoBuf;

namespace Message
{
	[ProtoContract(Name=@"UserSimpleData")]
	[Serializable]
	public class UserSimpleData : IExtensible
	{
		public UserSimpleData() {}
		
		private long _userId;
		[ProtoMember(1, IsRequired = true, Name=@"userId", DataFormat = DataFormat.TwosComplement)]
		public long userId
		{
			get { return _userId; }
			set { _userId = value; }
		}
		private string _userName;
		[ProtoMember(2, IsRequired = true, Name=@"userName", DataFormat = DataFormat.Default)]
		public string userName
		{
			get { return _userName; }
			set { _userName = value; }
		}
		/// <summary>
		/// Initialised to string.Empty to match DefaultValue(""), so a user without a union sends
		/// nothing for tag 3 and decodes with an empty string, not null.
		/// </summary>
		private string _userUnion = string.Empty;
		[global::ProtoBuf.ProtoMember(3, IsRequired = false, Name=@"userUnion", DataFormat = global::ProtoBuf.DataFormat.Default)]
		[global::System.ComponentModel.DefaultValue("")]
		public string userUnion
		{
			get { return _userUnion; }
			set { _userUnion = value; }
		}
		private IExtension extensionObject;
		IExtension IExtensible.GetExtensionObject(bool createIfMissing)
		{ return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
		
	}
}
