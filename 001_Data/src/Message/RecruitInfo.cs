/*
 * Describes one recruit entry through ten optional protobuf fields: its bagCId, endTime, unlock
 * flag, remaining and used counts, UId, child bag ids, tipType and two discount flags. Each scalar
 * is skipped when it equals its default, and the childBagCId list is filled in place when read.
 * RecruitInfoNotice carries a list of these entries.
 */
using System;
using ProtoBuf;

namespace Message
{
	[ProtoContract(Name=@"RecruitInfo")]
	[Serializable]
	public class RecruitInfo : IExtensible
	{
		public RecruitInfo() {}
		
		private int _bagCId = default(int);
		[ProtoMember(1, IsRequired = false, Name=@"bagCId", DataFormat = DataFormat.TwosComplement)]
		[System.ComponentModel.DefaultValue(default(int))]
		public int bagCId
		{
			get { return _bagCId; }
			set { _bagCId = value; }
		}
		private long _endTime = default(long);
		[ProtoMember(2, IsRequired = false, Name=@"endTime", DataFormat = DataFormat.TwosComplement)]
		[System.ComponentModel.DefaultValue(default(long))]
		public long endTime
		{
			get { return _endTime; }
			set { _endTime = value; }
		}
		/// <summary>
		/// Bools use DataFormat.Default, which writes them as a one-byte varint 0 or 1. false is
		/// the default and is not sent.
		/// </summary>
		private bool _isUnLock = default(bool);
		[ProtoMember(3, IsRequired = false, Name=@"isUnLock", DataFormat = DataFormat.Default)]
		[System.ComponentModel.DefaultValue(default(bool))]
		public bool isUnLock
		{
			get { return _isUnLock; }
			set { _isUnLock = value; }
		}
		/// <summary>
		/// remainCount and usedCount are stored separately, so nothing here keeps their sum fixed.
		/// For example, remainCount 3 with usedCount 2 is sent as two independent varints.
		/// </summary>
		private int _remainCount = default(int);
		[ProtoMember(4, IsRequired = false, Name=@"remainCount", DataFormat = DataFormat.TwosComplement)]
		[System.ComponentModel.DefaultValue(default(int))]
		public int remainCount
		{
			get { return _remainCount; }
			set { _remainCount = value; }
		}
		private long _UId = default(long);
		[ProtoMember(5, IsRequired = false, Name=@"UId", DataFormat = DataFormat.TwosComplement)]
		[System.ComponentModel.DefaultValue(default(long))]
		public long UId
		{
			get { return _UId; }
			set { _UId = value; }
		}
		/// <summary>
		/// Child bag ids go out unpacked, one key per element, under field 6. Since the list has no
		/// setter, reading merges into whatever it already holds.
		/// </summary>
		private readonly System.Collections.Generic.List<int> _childBagCId = new System.Collections.Generic.List<int>();
		[ProtoMember(6, Name=@"childBagCId", DataFormat = DataFormat.TwosComplement)]
		public System.Collections.Generic.List<int> childBagCId
		{
			get { return _childBagCId; }
		}
		
		private int _tipType = default(int);
		[ProtoMember(7, IsRequired = false, Name=@"tipType", DataFormat = DataFormat.TwosComplement)]
		[System.ComponentModel.DefaultValue(default(int))]
		public int tipType
		{
			get { return _tipType; }
			set { _tipType = value; }
		}
		private int _usedCount = default(int);
		[ProtoMember(8, IsRequired = false, Name=@"usedCount", DataFormat = DataFormat.TwosComplement)]
		[System.ComponentModel.DefaultValue(default(int))]
		public int usedCount
		{
			get { return _usedCount; }
			set { _usedCount = value; }
		}
		/// <summary>
		/// isOnceDisCount and isMultDisCount are independent flags, so both can be true at once;
		/// nothing here makes them exclusive.
		/// </summary>
		private bool _isOnceDisCount = default(bool);
		[ProtoMember(9, IsRequired = false, Name=@"isOnceDisCount", DataFormat = DataFormat.Default)]
		[System.ComponentModel.DefaultValue(default(bool))]
		public bool isOnceDisCount
		{
			get { return _isOnceDisCount; }
			set { _isOnceDisCount = value; }
		}
		private bool _isMultDisCount = default(bool);
		[ProtoMember(10, IsRequired = false, Name=@"isMultDisCount", DataFormat = DataFormat.Default)]
		[System.ComponentModel.DefaultValue(default(bool))]
		public bool isMultDisCount
		{
			get { return _isMultDisCount; }
			set { _isMultDisCount = value; }
		}
		private IExtension extensionObject;
		IExtension IExtensible.GetExtensionObject(bool createIfMissing)
		{ return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
	}
}
