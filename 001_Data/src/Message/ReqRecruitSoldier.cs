using System;
using ProtoBuf;

namespace Message
{
	/// <summary>
	/// A protobuf-net request with message number 101174 that carries a city id, a troop id, a list
	/// of RecruitSoldierInfo entries, a type and an event id.
	/// </summary>
	[ProtoContract(Name=@"ReqRecruitSoldier")]
	[Serializable]
	public class ReqRecruitSoldier : IExtensible
	{
		public ReqRecruitSoldier() {}
		
		private int _cityId = default(int);
		[ProtoMember(1, IsRequired = false, Name=@"cityId", DataFormat = DataFormat.TwosComplement)]
		[System.ComponentModel.DefaultValue(default(int))]
		public int cityId
		{
			get { return _cityId; }
			set { _cityId = value; }
		}
		private int _troopId = default(int);
		[ProtoMember(2, IsRequired = false, Name=@"troopId", DataFormat = DataFormat.TwosComplement)]
		[System.ComponentModel.DefaultValue(default(int))]
		public int troopId
		{
			get { return _troopId; }
			set { _troopId = value; }
		}
		/// <summary>
		/// The list is readonly and has only a getter. protobuf-net fills it by adding to the
		/// existing instance, and callers add entries instead of replacing the list. It is a
		/// repeated field that is not packed, so each entry is written as its own tag 3 with a
		/// length-prefixed submessage. An empty list writes nothing.
		/// </summary>
		private readonly System.Collections.Generic.List<RecruitSoldierInfo> _info = new System.Collections.Generic.List<RecruitSoldierInfo>();
		[ProtoMember(3, Name=@"info", DataFormat = DataFormat.Default)]
		public System.Collections.Generic.List<RecruitSoldierInfo> info
		{
			get { return _info; }
		}
		
		/// <summary>
		/// type and eventId are optional varints, with eventId 64-bit. Both are skipped when 0.
		/// </summary>
		private int _type = default(int);
		[ProtoMember(4, IsRequired = false, Name=@"type", DataFormat = DataFormat.TwosComplement)]
		[System.ComponentModel.DefaultValue(default(int))]
		public int type
		{
			get { return _type; }
			set { _type = value; }
		}
		private long _eventId = default(long);
		[ProtoMember(5, IsRequired = false, Name=@"eventId", DataFormat = DataFormat.TwosComplement)]
		[System.ComponentModel.DefaultValue(default(long))]
		public long eventId
		{
			get { return _eventId; }
			set { _eventId = value; }
		}
		private IExtension extensionObject;
		IExtension IExtensible.GetExtensionObject(bool createIfMissing)
		{ return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
		
		[ProtoContract(Name=@"MsgID")]
		public enum MsgID
		{
			
			[ProtoEnum(Name=@"eMsgID", Value=101174)]
			eMsgID = 101174
		}
	}
}
