/*
 * Records one march event as a protobuf-net message. It holds a union id, a user name, two ids and
 * a MarchEvtType. It also holds start and end times with start and end Points, the star id and an
 * EnumFieldType. MarchEventNotice carries lists of these events. Every field is optional, and
 * values equal to their DefaultValue are not written but come back from the initializers.
 */
using System;
using ProtoBuf;

namespace Message
{
	[ProtoContract(Name=@"MarchEvent")]
	[Serializable]
	public class MarchEvent : IExtensible
	{
		public MarchEvent() {}
		
		private long _unionId = default(long);
		[ProtoMember(1, IsRequired = false, Name=@"unionId", DataFormat = DataFormat.TwosComplement)]
		[System.ComponentModel.DefaultValue(default(long))]
		public long unionId
		{
			get { return _unionId; }
			set { _unionId = value; }
		}
		private string _userName = "";
		[ProtoMember(2, IsRequired = false, Name=@"userName", DataFormat = DataFormat.Default)]
		[System.ComponentModel.DefaultValue("")]
		public string userName
		{
			get { return _userName; }
			set { _userName = value; }
		}
		/// <summary>
		/// uId and userId are separate 64-bit fields at tags 3 and 8. Zero in either one means that
		/// tag is not sent.
		/// </summary>
		private long _uId = default(long);
		[ProtoMember(3, IsRequired = false, Name=@"uId", DataFormat = DataFormat.TwosComplement)]
		[System.ComponentModel.DefaultValue(default(long))]
		public long uId
		{
			get { return _uId; }
			set { _uId = value; }
		}
		/// <summary>
		/// evtDispatch is both the initializer and the DefaultValue, so a dispatch event writes no
		/// tag 4. Changing one without the other would turn omitted dispatch events into another
		/// type on read.
		/// </summary>
		private MarchEvtType _type = MarchEvtType.evtDispatch;
		[ProtoMember(4, IsRequired = false, Name=@"type", DataFormat = DataFormat.TwosComplement)]
		[System.ComponentModel.DefaultValue(MarchEvtType.evtDispatch)]
		public MarchEvtType type
		{
			get { return _type; }
			set { _type = value; }
		}
		private int _troopId = default(int);
		[ProtoMember(5, IsRequired = false, Name=@"troopId", DataFormat = DataFormat.TwosComplement)]
		[System.ComponentModel.DefaultValue(default(int))]
		public int troopId
		{
			get { return _troopId; }
			set { _troopId = value; }
		}
		/// <summary>
		/// endTime (tag 6) is declared before startTime (tag 7). The tags, not the declaration
		/// order, decide where each value lands on read.
		/// </summary>
		private long _endTime = default(long);
		[ProtoMember(6, IsRequired = false, Name=@"endTime", DataFormat = DataFormat.TwosComplement)]
		[System.ComponentModel.DefaultValue(default(long))]
		public long endTime
		{
			get { return _endTime; }
			set { _endTime = value; }
		}
		private long _startTime = default(long);
		[ProtoMember(7, IsRequired = false, Name=@"startTime", DataFormat = DataFormat.TwosComplement)]
		[System.ComponentModel.DefaultValue(default(long))]
		public long startTime
		{
			get { return _startTime; }
			set { _startTime = value; }
		}
		private long _userId = default(long);
		[ProtoMember(8, IsRequired = false, Name=@"userId", DataFormat = DataFormat.TwosComplement)]
		[System.ComponentModel.DefaultValue(default(long))]
		public long userId
		{
			get { return _userId; }
			set { _userId = value; }
		}
		/// <summary>
		/// endPoint and startPoint are nested Point messages under tags 9 and 10. Either one is
		/// null when not sent, so code using both must check each.
		/// </summary>
		private Point _endPoint = null;
		[ProtoMember(9, IsRequired = false, Name=@"endPoint", DataFormat = DataFormat.Default)]
		[System.ComponentModel.DefaultValue(null)]
		public Point endPoint
		{
			get { return _endPoint; }
			set { _endPoint = value; }
		}
		private Point _startPoint = null;
		[ProtoMember(10, IsRequired = false, Name=@"startPoint", DataFormat = DataFormat.Default)]
		[System.ComponentModel.DefaultValue(null)]
		public Point startPoint
		{
			get { return _startPoint; }
			set { _startPoint = value; }
		}
		private int _starId = default(int);
		[ProtoMember(11, IsRequired = false, Name=@"starId", DataFormat = DataFormat.TwosComplement)]
		[System.ComponentModel.DefaultValue(default(int))]
		public int starId
		{
			get { return _starId; }
			set { _starId = value; }
		}
		/// <summary>
		/// filedType defaults to EnumFieldType.noField. Its tag 12 is local to this message and
		/// unrelated to tag 8 for the same-named property in MapBuildEvent.
		/// </summary>
		private EnumFieldType _filedType = EnumFieldType.noField;
		[ProtoMember(12, IsRequired = false, Name=@"filedType", DataFormat = DataFormat.TwosComplement)]
		[System.ComponentModel.DefaultValue(EnumFieldType.noField)]
		public EnumFieldType filedType
		{
			get { return _filedType; }
			set { _filedType = value; }
		}
		private IExtension extensionObject;
		IExtension IExtensible.GetExtensionObject(bool createIfMissing)
		{ return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
	}
}
