/*
 * Protobuf-net contract for one union entry in a list: name, level, a nested VLimit member, star
 * id, a Point, two flags and a long union id. Several of its fields share names with
 * UnionDetailInfo but carry different tags, so the two messages are not interchangeable on the
 * wire.
 */
using System;
using ProtoBuf;

namespace Message
{
	[ProtoContract(Name=@"UnionItemInfo")]
	[Serializable]
	public class UnionItemInfo : IExtensible
	{
		public UnionItemInfo() {}
		
		private string _unionName = "";
		[ProtoMember(1, IsRequired = false, Name=@"unionName", DataFormat = DataFormat.Default)]
		[System.ComponentModel.DefaultValue("")]
		public string unionName
		{
			get { return _unionName; }
			set { _unionName = value; }
		}
		private int _level = default(int);
		[ProtoMember(2, IsRequired = false, Name=@"level", DataFormat = DataFormat.TwosComplement)]
		[System.ComponentModel.DefaultValue(default(int))]
		public int level
		{
			get { return _level; }
			set { _level = value; }
		}
		/// <summary>
		/// Null unless it is set or decoded, so readers must null-check it.
		/// </summary>
		private VLimit _member = null;
		[ProtoMember(3, IsRequired = false, Name=@"member", DataFormat = DataFormat.Default)]
		[System.ComponentModel.DefaultValue(null)]
		public VLimit member
		{
			get { return _member; }
			set { _member = value; }
		}
		private int _starId = default(int);
		[ProtoMember(4, IsRequired = false, Name=@"starId", DataFormat = DataFormat.TwosComplement)]
		[System.ComponentModel.DefaultValue(default(int))]
		public int starId
		{
			get { return _starId; }
			set { _starId = value; }
		}
		/// <summary>
		/// Null when tag 5 is absent, so callers must check it before use.
		/// </summary>
		private Point _point = null;
		[ProtoMember(5, IsRequired = false, Name=@"point", DataFormat = DataFormat.Default)]
		[System.ComponentModel.DefaultValue(null)]
		public Point point
		{
			get { return _point; }
			set { _point = value; }
		}
		/// <summary>
		/// Two independent booleans. Only true values are written, and a missing flag reads as
		/// false.
		/// </summary>
		private bool _isApplied = default(bool);
		[ProtoMember(6, IsRequired = false, Name=@"isApplied", DataFormat = DataFormat.Default)]
		[System.ComponentModel.DefaultValue(default(bool))]
		public bool isApplied
		{
			get { return _isApplied; }
			set { _isApplied = value; }
		}
		private bool _isOccupied = default(bool);
		[ProtoMember(7, IsRequired = false, Name=@"isOccupied", DataFormat = DataFormat.Default)]
		[System.ComponentModel.DefaultValue(default(bool))]
		public bool isOccupied
		{
			get { return _isOccupied; }
			set { _isOccupied = value; }
		}
		/// <summary>
		/// The id comes last here and is a long varint. A value of 0 is skipped on write and is
		/// what an absent id decodes to.
		/// </summary>
		private long _unionId = default(long);
		[ProtoMember(8, IsRequired = false, Name=@"unionId", DataFormat = DataFormat.TwosComplement)]
		[System.ComponentModel.DefaultValue(default(long))]
		public long unionId
		{
			get { return _unionId; }
			set { _unionId = value; }
		}
		/// <summary>
		/// Extension storage for unknown tags. It is allocated only when GetExtensionObject is
		/// called with createIfMissing true.
		/// </summary>
		private IExtension extensionObject;
		IExtension IExtensible.GetExtensionObject(bool createIfMissing)
		{ return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
	}
}
