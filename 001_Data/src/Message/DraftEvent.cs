/*
 * Describes one draft entry: an identifier, a count, an end time, troop, squad and city numbers,
 * and a DraftEventType state. Every field is optional with a zero default, and defaults are
 * dropped on write, so a reader can't tell an unset field from one set to zero.
 */
using System;
using ProtoBuf;

namespace Message
{
	[ProtoContract(Name=@"DraftEvent")]
	[Serializable]
	public class DraftEvent : IExtensible
	{
		public DraftEvent() {}
		
		private long _uId = default(long);
		[ProtoMember(1, IsRequired = false, Name=@"uId", DataFormat = DataFormat.TwosComplement)]
		[System.ComponentModel.DefaultValue(default(long))]
		public long uId
		{
			get { return _uId; }
			set { _uId = value; }
		}
		/// <summary>
		/// A plain int with no range check here; a negative num is accepted and encodes in ten
		/// bytes.
		/// </summary>
		private int _num = default(int);
		[ProtoMember(2, IsRequired = false, Name=@"num", DataFormat = DataFormat.TwosComplement)]
		[System.ComponentModel.DefaultValue(default(int))]
		public int num
		{
			get { return _num; }
			set { _num = value; }
		}
		private long _endTime = default(long);
		[ProtoMember(3, IsRequired = false, Name=@"endTime", DataFormat = DataFormat.TwosComplement)]
		[System.ComponentModel.DefaultValue(default(long))]
		public long endTime
		{
			get { return _endTime; }
			set { _endTime = value; }
		}
		private int _troopId = default(int);
		[ProtoMember(4, IsRequired = false, Name=@"troopId", DataFormat = DataFormat.TwosComplement)]
		[System.ComponentModel.DefaultValue(default(int))]
		public int troopId
		{
			get { return _troopId; }
			set { _troopId = value; }
		}
		/// <summary>
		/// Starts at draftEnd, the zero member, not drafting, so a drafting event must set type
		/// explicitly, or it is written without tag 5 and read back as draftEnd.
		/// </summary>
		private DraftEventType _type = DraftEventType.draftEnd;
		[ProtoMember(5, IsRequired = false, Name=@"type", DataFormat = DataFormat.TwosComplement)]
		[System.ComponentModel.DefaultValue(DraftEventType.draftEnd)]
		public DraftEventType type
		{
			get { return _type; }
			set { _type = value; }
		}
		/// <summary>
		/// Tags 6 and 7 come after type, so wire order follows the tag numbers, not the grouping of
		/// troop, squad and city; renumbering a tag breaks reading older data.
		/// </summary>
		private int _squadId = default(int);
		[ProtoMember(6, IsRequired = false, Name=@"squadId", DataFormat = DataFormat.TwosComplement)]
		[System.ComponentModel.DefaultValue(default(int))]
		public int squadId
		{
			get { return _squadId; }
			set { _squadId = value; }
		}
		private int _cityId = default(int);
		[ProtoMember(7, IsRequired = false, Name=@"cityId", DataFormat = DataFormat.TwosComplement)]
		[System.ComponentModel.DefaultValue(default(int))]
		public int cityId
		{
			get { return _cityId; }
			set { _cityId = value; }
		}
		private IExtension extensionObject;
		IExtension IExtensible.GetExtensionObject(bool createIfMissing)
		{ return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
	}
}
