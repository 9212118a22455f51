/*
 * Records one map building event as a protobuf-net message: a MapBuildEvtType, start and end
 * times, and an element type. It also holds the star, Point and field type where the event
 * happens, plus owner and city ids. MapBuildNotice carries a list of these. Every field is
 * optional on the wire and keeps its initializer when absent.
 */
using System;
using ProtoBuf;

namespace Message
{
	[ProtoContract(Name=@"MapBuildEvent")]
	[Serializable]
	public class MapBuildEvent : IExtensible
	{
		public MapBuildEvent() {}
		
		/// <summary>
		/// build is both the initializer and the DefaultValue, so a build event writes no type tag.
		/// A reader that finds tag 1 absent gets build from the initializer.
		/// </summary>
		private MapBuildEvtType _type = MapBuildEvtType.build;
		[ProtoMember(1, IsRequired = false, Name=@"type", DataFormat = DataFormat.TwosComplement)]
		[System.ComponentModel.DefaultValue(MapBuildEvtType.build)]
		public MapBuildEvtType type
		{
			get { return _type; }
			set { _type = value; }
		}
		/// <summary>
		/// endTime here and startTime under tag 5 are independent 64-bit varints. The class does
		/// not relate the two, so any ordering between them is up to whoever fills the message.
		/// </summary>
		private long _endTime = default(long);
		[ProtoMember(2, IsRequired = false, Name=@"endTime", DataFormat = DataFormat.TwosComplement)]
		[System.ComponentModel.DefaultValue(default(long))]
		public long endTime
		{
			get { return _endTime; }
			set { _endTime = value; }
		}
		private int _elementType = default(int);
		[ProtoMember(3, IsRequired = false, Name=@"elementType", DataFormat = DataFormat.TwosComplement)]
		[System.ComponentModel.DefaultValue(default(int))]
		public int elementType
		{
			get { return _elementType; }
			set { _elementType = value; }
		}
		private long _uId = default(long);
		[ProtoMember(4, IsRequired = false, Name=@"uId", DataFormat = DataFormat.TwosComplement)]
		[System.ComponentModel.DefaultValue(default(long))]
		public long uId
		{
			get { return _uId; }
			set { _uId = value; }
		}
		private long _startTime = default(long);
		[ProtoMember(5, IsRequired = false, Name=@"startTime", DataFormat = DataFormat.TwosComplement)]
		[System.ComponentModel.DefaultValue(default(long))]
		public long startTime
		{
			get { return _startTime; }
			set { _startTime = value; }
		}
		private int _starId = default(int);
		[ProtoMember(6, IsRequired = false, Name=@"starId", DataFormat = DataFormat.TwosComplement)]
		[System.ComponentModel.DefaultValue(default(int))]
		public int starId
		{
			get { return _starId; }
			set { _starId = value; }
		}
		/// <summary>
		/// point is a nested Point message, written length-prefixed. It stays null when the tag is
		/// missing.
		/// </summary>
		private Point _point = null;
		[ProtoMember(7, IsRequired = false, Name=@"point", DataFormat = DataFormat.Default)]
		[System.ComponentModel.DefaultValue(null)]
		public Point point
		{
			get { return _point; }
			set { _point = value; }
		}
		/// <summary>
		/// filedType defaults to EnumFieldType.noField, so an event with no field type costs no
		/// bytes on the wire.
		/// </summary>
		private EnumFieldType _filedType = EnumFieldType.noField;
		[ProtoMember(8, IsRequired = false, Name=@"filedType", DataFormat = DataFormat.TwosComplement)]
		[System.ComponentModel.DefaultValue(EnumFieldType.noField)]
		public EnumFieldType filedType
		{
			get { return _filedType; }
			set { _filedType = value; }
		}
		private long _userId = default(long);
		[ProtoMember(9, IsRequired = false, Name=@"userId", DataFormat = DataFormat.TwosComplement)]
		[System.ComponentModel.DefaultValue(default(long))]
		public long userId
		{
			get { return _userId; }
			set { _userId = value; }
		}
		private int _cityId = default(int);
		[ProtoMember(10, IsRequired = false, Name=@"cityId", DataFormat = DataFormat.TwosComplement)]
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
