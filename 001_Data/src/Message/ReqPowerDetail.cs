using System;
using ProtoBuf;

namespace Message
{
	/// <summary>
	/// A protobuf-net request with message number 101169 that names one user by a 64-bit id. When
	/// the id is 0, field 1 is not written.
	/// </summary>
	[ProtoContract(Name=@"ReqPowerDetail")]
	[Serializable]
	public class ReqPowerDetail : IExtensible
	{
		public ReqPowerDetail() {}
		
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
			
			[ProtoEnum(Name=@"eMsgID", Value=101169)]
			eMsgID = 101169
		}
	}
}
