/*
 * One battle report as a protobuf message with 22 optional fields. It holds attacker and defender
 * ids, each side's WarUser with its hero list, a result, tile details, a GameItem list, string
 * fields, and the longs warReportId, time and processId. Scalars default to 0 or empty and are
 * left out when they equal that default. atkUser and dfdUser stay null when absent. tiledLevel is
 * tag 20, apart from tiledName and tiledType at 11 and 12.
 */
using System;
using ProtoBuf;

namespace Message
{
	[ProtoContract(Name=@"WarReport")]
	[Serializable]
	public class WarReport : IExtensible
	{
		public WarReport() {}
		
		private int _type = default(int);
		[ProtoMember(1, IsRequired = false, Name=@"type", DataFormat = DataFormat.TwosComplement)]
		[System.ComponentModel.DefaultValue(default(int))]
		public int type
		{
			get { return _type; }
			set { _type = value; }
		}
		/// <summary>
		/// atkUId and atkUnId are separate longs on tags 2 and 3. The defender's dfdUId and dfdUnId
		/// mirror them on tags 7 and 8, so the two sides' tags are not adjacent.
		/// </summary>
		private long _atkUId = default(long);
		[ProtoMember(2, IsRequired = false, Name=@"atkUId", DataFormat = DataFormat.TwosComplement)]
		[System.ComponentModel.DefaultValue(default(long))]
		public long atkUId
		{
			get { return _atkUId; }
			set { _atkUId = value; }
		}
		private long _atkUnId = default(long);
		[ProtoMember(3, IsRequired = false, Name=@"atkUnId", DataFormat = DataFormat.TwosComplement)]
		[System.ComponentModel.DefaultValue(default(long))]
		public long atkUnId
		{
			get { return _atkUnId; }
			set { _atkUnId = value; }
		}
		/// <summary>
		/// atkUser and dfdUser are nested WarUser messages. Each is written only when non-null and
		/// stays null if its field is missing on decode, so both need null checks.
		/// </summary>
		private WarUser _atkUser = null;
		[ProtoMember(4, IsRequired = false, Name=@"atkUser", DataFormat = DataFormat.Default)]
		[System.ComponentModel.DefaultValue(null)]
		public WarUser atkUser
		{
			get { return _atkUser; }
			set { _atkUser = value; }
		}
		private WarUser _dfdUser = null;
		[ProtoMember(5, IsRequired = false, Name=@"dfdUser", DataFormat = DataFormat.Default)]
		[System.ComponentModel.DefaultValue(null)]
		public WarUser dfdUser
		{
			get { return _dfdUser; }
			set { _dfdUser = value; }
		}
		/// <summary>
		/// result defaults to 0, so a result of 0 is not written, and a reader cannot tell it apart
		/// from an absent field.
		/// </summary>
		private int _result = default(int);
		[ProtoMember(6, IsRequired = false, Name=@"result", DataFormat = DataFormat.TwosComplement)]
		[System.ComponentModel.DefaultValue(default(int))]
		public int result
		{
			get { return _result; }
			set { _result = value; }
		}
		private long _dfdUId = default(long);
		[ProtoMember(7, IsRequired = false, Name=@"dfdUId", DataFormat = DataFormat.TwosComplement)]
		[System.ComponentModel.DefaultValue(default(long))]
		public long dfdUId
		{
			get { return _dfdUId; }
			set { _dfdUId = value; }
		}
		private long _dfdUnId = default(long);
		[ProtoMember(8, IsRequired = false, Name=@"dfdUnId", DataFormat = DataFormat.TwosComplement)]
		[System.ComponentModel.DefaultValue(default(long))]
		public long dfdUnId
		{
			get { return _dfdUnId; }
			set { _dfdUnId = value; }
		}
		/// <summary>
		/// desc is an int on tag 9, while sDesc on tag 17 is a string. They are independent, and
		/// neither is derived from the other here.
		/// </summary>
		private int _desc = default(int);
		[ProtoMember(9, IsRequired = false, Name=@"desc", DataFormat = DataFormat.TwosComplement)]
		[System.ComponentModel.DefaultValue(default(int))]
		public int desc
		{
			get { return _desc; }
			set { _desc = value; }
		}
		private int _restCount = default(int);
		[ProtoMember(10, IsRequired = false, Name=@"restCount", DataFormat = DataFormat.TwosComplement)]
		[System.ComponentModel.DefaultValue(default(int))]
		public int restCount
		{
			get { return _restCount; }
			set { _restCount = value; }
		}
		/// <summary>
		/// An empty tiledName is the DefaultValue and is not written. A null one is skipped as well
		/// and decodes to an empty string.
		/// </summary>
		private string _tiledName = "";
		[ProtoMember(11, IsRequired = false, Name=@"tiledName", DataFormat = DataFormat.Default)]
		[System.ComponentModel.DefaultValue("")]
		public string tiledName
		{
			get { return _tiledName; }
			set { _tiledName = value; }
		}
		private int _tiledType = default(int);
		[ProtoMember(12, IsRequired = false, Name=@"tiledType", DataFormat = DataFormat.TwosComplement)]
		[System.ComponentModel.DefaultValue(default(int))]
		public int tiledType
		{
			get { return _tiledType; }
			set { _tiledType = value; }
		}
		private int _starId = default(int);
		[ProtoMember(13, IsRequired = false, Name=@"starId", DataFormat = DataFormat.TwosComplement)]
		[System.ComponentModel.DefaultValue(default(int))]
		public int starId
		{
			get { return _starId; }
			set { _starId = value; }
		}
		private int _x = default(int);
		[ProtoMember(14, IsRequired = false, Name=@"x", DataFormat = DataFormat.TwosComplement)]
		[System.ComponentModel.DefaultValue(default(int))]
		public int x
		{
			get { return _x; }
			set { _x = value; }
		}
		private int _y = default(int);
		[ProtoMember(15, IsRequired = false, Name=@"y", DataFormat = DataFormat.TwosComplement)]
		[System.ComponentModel.DefaultValue(default(int))]
		public int y
		{
			get { return _y; }
			set { _y = value; }
		}
		/// <summary>
		/// items is read-only and is appended to on decode. Because it is tag 16, every entry's key
		/// takes two bytes (16 shifted left by 3 is 128).
		/// </summary>
		private readonly System.Collections.Generic.List<GameItem> _items = new System.Collections.Generic.List<GameItem>();
		[ProtoMember(16, Name=@"items", DataFormat = DataFormat.Default)]
		public System.Collections.Generic.List<GameItem> items
		{
			get { return _items; }
		}
		
		private string _sDesc = "";
		[ProtoMember(17, IsRequired = false, Name=@"sDesc", DataFormat = DataFormat.Default)]
		[System.ComponentModel.DefaultValue("")]
		public string sDesc
		{
			get { return _sDesc; }
			set { _sDesc = value; }
		}
		/// <summary>
		/// sPara is only stored and sent; nothing here parses it or checks it against sDesc.
		/// </summary>
		private string _sPara = "";
		[ProtoMember(18, IsRequired = false, Name=@"sPara", DataFormat = DataFormat.Default)]
		[System.ComponentModel.DefaultValue("")]
		public string sPara
		{
			get { return _sPara; }
			set { _sPara = value; }
		}
		/// <summary>
		/// warReportId, time and processId are 64-bit TwosComplement varints. A value up to 2^35 -
		/// 1 fits in 5 bytes, while any negative value takes 10.
		/// </summary>
		private long _warReportId = default(long);
		[ProtoMember(19, IsRequired = false, Name=@"warReportId", DataFormat = DataFormat.TwosComplement)]
		[System.ComponentModel.DefaultValue(default(long))]
		public long warReportId
		{
			get { return _warReportId; }
			set { _warReportId = value; }
		}
		private int _tiledLevel = default(int);
		[ProtoMember(20, IsRequired = false, Name=@"tiledLevel", DataFormat = DataFormat.TwosComplement)]
		[System.ComponentModel.DefaultValue(default(int))]
		public int tiledLevel
		{
			get { return _tiledLevel; }
			set { _tiledLevel = value; }
		}
		/// <summary>
		/// time carries no unit in this class; it is only stored and sent.
		/// </summary>
		private long _time = default(long);
		[ProtoMember(21, IsRequired = false, Name=@"time", DataFormat = DataFormat.TwosComplement)]
		[System.ComponentModel.DefaultValue(default(long))]
		public long time
		{
			get { return _time; }
			set { _time = value; }
		}
		private long _processId = default(long);
		[ProtoMember(22, IsRequired = false, Name=@"processId", DataFormat = DataFormat.TwosComplement)]
		[System.ComponentModel.DefaultValue(default(long))]
		public long processId
		{
			get { return _processId; }
			set { _processId = value; }
		}
		private IExtension extensionObject;
		IExtension IExtensible.GetExtensionObject(bool createIfMissing)
		{ return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
	}
}
