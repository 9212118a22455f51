/*
 * Describes one timed build entry for a city: an identifier, the build being worked on, start and
 * end times, a CityBuildEvtType state and whether it runs in a free queue. Each property has a
 * fixed protobuf tag, and a field left at its default is not written.
 */
using System;
using ProtoBuf;

namespace Message
{
	[ProtoContract(Name=@"CityBuildEvent")]
	[Serializable]
	public class CityBuildEvent : IExtensible
	{
		public CityBuildEvent() {}
		
		private long _uId = default(long);
		/// <summary>
		/// TwosComplement encodes as a plain varint: a uId of 300 takes two bytes, while any
		/// negative value is sign-extended and takes ten.
		/// </summary>
		[ProtoMember(1, IsRequired = false, Name=@"uId", DataFormat = DataFormat.TwosComplement)]
		[System.ComponentModel.DefaultValue(default(long))]
		public long uId
		{
			get { return _uId; }
			set { _uId = value; }
		}
		private int _curCityBuildCId = default(int);
		[ProtoMember(2, IsRequired = false, Name=@"curCityBuildCId", DataFormat = DataFormat.TwosComplement)]
		[System.ComponentModel.DefaultValue(default(int))]
		public int curCityBuildCId
		{
			get { return _curCityBuildCId; }
			set { _curCityBuildCId = value; }
		}
		/// <summary>
		/// endTime sits on tag 3 and startTime on tag 4; nothing here checks that endTime is not
		/// earlier than startTime.
		/// </summary>
		private long _endTime = default(long);
		[ProtoMember(3, IsRequired = false, Name=@"endTime", DataFormat = DataFormat.TwosComplement)]
		[System.ComponentModel.DefaultValue(default(long))]
		public long endTime
		{
			get { return _endTime; }
			set { _endTime = value; }
		}
		private long _startTime = default(long);
		[ProtoMember(4, IsRequired = false, Name=@"startTime", DataFormat = DataFormat.TwosComplement)]
		[System.ComponentModel.DefaultValue(default(long))]
		public long startTime
		{
			get { return _startTime; }
			set { _startTime = value; }
		}
		/// <summary>
		/// Starts at cityBuildupgrading, the zero member, so an event of that type leaves tag 5
		/// out; a reader that finds no tag 5 gets the same value back.
		/// </summary>
		private CityBuildEvtType _type = CityBuildEvtType.cityBuildupgrading;
		[ProtoMember(5, IsRequired = false, Name=@"type", DataFormat = DataFormat.TwosComplement)]
		[System.ComponentModel.DefaultValue(CityBuildEvtType.cityBuildupgrading)]
		public CityBuildEvtType type
		{
			get { return _type; }
			set { _type = value; }
		}
		private int _cityId = default(int);
		[ProtoMember(6, IsRequired = false, Name=@"cityId", DataFormat = DataFormat.TwosComplement)]
		[System.ComponentModel.DefaultValue(default(int))]
		public int cityId
		{
			get { return _cityId; }
			set { _cityId = value; }
		}
		private bool _isFreeQueue = default(bool);
		[ProtoMember(7, IsRequired = false, Name=@"isFreeQueue", DataFormat = DataFormat.Default)]
		[System.ComponentModel.DefaultValue(default(bool))]
		public bool isFreeQueue
		{
			get { return _isFreeQueue; }
			set { _isFreeQueue = value; }
		}
		private IExtension extensionObject;
		IExtension IExtensible.GetExtensionObject(bool createIfMissing)
		{ return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
	}
}
