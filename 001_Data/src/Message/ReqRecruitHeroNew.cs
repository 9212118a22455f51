using System;
using ProtoBuf;

namespace Message
{
	/// <summary>
	/// A protobuf-net request with message number 101130 that carries a 64-bit bagUId and a boolean
	/// isOnce.
	/// </summary>
	[ProtoContract(Name=@"ReqRecruitHeroNew")]
	[Serializable]
	public class ReqRecruitHeroNew : IExtensible
	{
		public ReqRecruitHeroNew() {}
		
		private long _bagUId = default(long);
		[ProtoMember(1, IsRequired = false, Name=@"bagUId", DataFormat = DataFormat.TwosComplement)]
		[System.ComponentModel.DefaultValue(default(long))]
		public long bagUId
		{
			get { return _bagUId; }
			set { _bagUId = value; }
		}
		/// <summary>
		/// False is the default and is not written. A request with isOnce false and bagUId 0
		/// therefore has an empty body.
		/// </summary>
		private bool _isOnce = default(bool);
		[ProtoMember(2, IsRequired = false, Name=@"isOnce", DataFormat = DataFormat.Default)]
		[System.ComponentModel.DefaultValue(default(bool))]
		public bool isOnce
		{
			get { return _isOnce; }
			set { _isOnce = value; }
		}
		private IExtension extensionObject;
		IExtension IExtensible.GetExtensionObject(bool createIfMissing)
		{ return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
		
		[ProtoContract(Name=@"MsgID")]
		public enum MsgID
		{
			
			[ProtoEnum(Name=@"eMsgID", Value=101130)]
			eMsgID = 101130
		}
	}
}
