/*
 * Bundles a nested BaseInfo with a deadline and four flags: rewardPrivilege, isUnlocked, isOver
 * and isGetReward. Each sits on its own tag from 1 to 6, and any field left at its default of
 * null, zero or false is not written.
 */
using System;
using ProtoBuf;

namespace Message
{
	[ProtoContract(Name=@"GalaxyInfo")]
	[Serializable]
	public class GalaxyInfo : IExtensible
	{
		public GalaxyInfo() {}
		
		/// <summary>
		/// Null unless set or present on the wire, so callers must check it before reading its
		/// nested fields.
		/// </summary>
		private BaseInfo _baseInfo = null;
		[ProtoMember(1, IsRequired = false, Name=@"baseInfo", DataFormat = DataFormat.Default)]
		[System.ComponentModel.DefaultValue(null)]
		public BaseInfo baseInfo
		{
			get { return _baseInfo; }
			set { _baseInfo = value; }
		}
		/// <summary>
		/// A 64-bit varint; the class does not derive isOver from deadline, and each is stored as
		/// sent.
		/// </summary>
		private long _deadline = default(long);
		[ProtoMember(2, IsRequired = false, Name=@"deadline", DataFormat = DataFormat.TwosComplement)]
		[System.ComponentModel.DefaultValue(default(long))]
		public long deadline
		{
			get { return _deadline; }
			set { _deadline = value; }
		}
		/// <summary>
		/// Each flag is a bool written as varint 0 or 1, and only true values appear on the wire;
		/// the four are independent, so no combination is rejected.
		/// </summary>
		private bool _rewardPrivilege = default(bool);
		[ProtoMember(3, IsRequired = false, Name=@"rewardPrivilege", DataFormat = DataFormat.Default)]
		[System.ComponentModel.DefaultValue(default(bool))]
		public bool rewardPrivilege
		{
			get { return _rewardPrivilege; }
			set { _rewardPrivilege = value; }
		}
		private bool _isUnlocked = default(bool);
		[ProtoMember(4, IsRequired = false, Name=@"isUnlocked", DataFormat = DataFormat.Default)]
		[System.ComponentModel.DefaultValue(default(bool))]
		public bool isUnlocked
		{
			get { return _isUnlocked; }
			set { _isUnlocked = value; }
		}
		private bool _isOver = default(bool);
		[ProtoMember(5, IsRequired = false, Name=@"isOver", DataFormat = DataFormat.Default)]
		[System.ComponentModel.DefaultValue(default(bool))]
		public bool isOver
		{
			get { return _isOver; }
			set { _isOver = value; }
		}
		private bool _isGetReward = default(bool);
		[ProtoMember(6, IsRequired = false, Name=@"isGetReward", DataFormat = DataFormat.Default)]
		[System.ComponentModel.DefaultValue(default(bool))]
		public bool isGetReward
		{
			get { return _isGetReward; }
			set { _isGetReward = value; }
		}
		private IExtension extensionObject;
		IExtension IExtensible.GetExtensionObject(bool createIfMissing)
		{ return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
	}
}
