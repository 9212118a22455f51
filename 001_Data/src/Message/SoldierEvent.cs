/*
 * Protobuf-net contract for one soldier event: a long id, a SoldierEventHandleType, an optional
 * nested SoldierData, and start and end longs. SoldierEventNotice.eventList uses it as its element
 * type.
 */
using System;
using ProtoBuf;

namespace Message
{
	[ProtoContract(Name=@"SoldierEvent")]
	[Serializable]
	public class SoldierEvent : IExtensible
	{
		public SoldierEvent() {}
		
		private long _uId = default(long);
		[ProtoMember(1, IsRequired = false, Name=@"uId", DataFormat = DataFormat.TwosComplement)]
		[System.ComponentModel.DefaultValue(default(long))]
		public long uId
		{
			get { return _uId; }
			set { _uId = value; }
		}
		/// <summary>
		/// The field and its DefaultValue both use soldierUpgra, value 0. An event of that type is
		/// not written, and an absent field decodes as soldierUpgra, so the two cases cannot be
		/// told apart.
		/// </summary>
		private SoldierEventHandleType _type = SoldierEventHandleType.soldierUpgra;
		[ProtoMember(2, IsRequired = false, Name=@"type", DataFormat = DataFormat.TwosComplement)]
		[System.ComponentModel.DefaultValue(SoldierEventHandleType.soldierUpgra)]
		public SoldierEventHandleType type
		{
			get { return _type; }
			set { _type = value; }
		}
		/// <summary>
		/// Null by default, and a null nested message is left out of the output, so readers must
		/// check for null.
		/// </summary>
		private SoldierData _soldierData = null;
		[ProtoMember(3, IsRequired = false, Name=@"soldierData", DataFormat = DataFormat.Default)]
		[System.ComponentModel.DefaultValue(null)]
		public SoldierData soldierData
		{
			get { return _soldierData; }
			set { _soldierData = value; }
		}
		private long _startTime = default(long);
		[ProtoMember(4, IsRequired = false, Name=@"startTime", DataFormat = DataFormat.TwosComplement)]
		[System.ComponentModel.DefaultValue(default(long))]
		public long startTime
		{
			get { return _startTime; }
			set { _startTime = value; }
		}
		private long _endTime = default(long);
		[ProtoMember(5, IsRequired = false, Name=@"endTime", DataFormat = DataFormat.TwosComplement)]
		[System.ComponentModel.DefaultValue(default(long))]
		public long endTime
		{
			get { return _endTime; }
			set { _endTime = value; }
		}
		private IExtension extensionObject;
		IExtension IExtensible.GetExtensionObject(bool createIfMissing)
		{ return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
	}
}
