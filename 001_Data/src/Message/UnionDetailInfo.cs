/*
 * Protobuf-net contract with eighteen optional fields describing one union. It holds a long id,
 * level, name, leader name, a nested VLimit member, shengwang, a star id, exp, a notice text, four
 * float values, four int values with matching prefixes, and an occupied flag. Each field sits
 * under a fixed tag from 1 to 18. A sender may omit any of them, and the reader then sees the
 * declared default.
 */
using System;
using ProtoBuf;

namespace Message
{
	[ProtoContract(Name=@"UnionDetailInfo")]
	[Serializable]
	public class UnionDetailInfo : IExtensible
	{
		public UnionDetailInfo() {}
		
		/// <summary>
		/// A long id encoded as a TwosComplement varint. Because 0 is the DefaultValue, a zero id
		/// is not written and an absent id reads as 0.
		/// </summary>
		private long _unionId = default(long);
		[ProtoMember(1, IsRequired = false, Name=@"unionId", DataFormat = DataFormat.TwosComplement)]
		[System.ComponentModel.DefaultValue(default(long))]
		public long unionId
		{
			get { return _unionId; }
			set { _unionId = value; }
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
		/// Initialised to the empty string, the same as its DefaultValue, so a reader gets an empty
		/// string rather than null when the name is missing.
		/// </summary>
		private string _unionName = "";
		[ProtoMember(3, IsRequired = false, Name=@"unionName", DataFormat = DataFormat.Default)]
		[System.ComponentModel.DefaultValue("")]
		public string unionName
		{
			get { return _unionName; }
			set { _unionName = value; }
		}
		private string _leaderName = "";
		[ProtoMember(4, IsRequired = false, Name=@"leaderName", DataFormat = DataFormat.Default)]
		[System.ComponentModel.DefaultValue("")]
		public string leaderName
		{
			get { return _leaderName; }
			set { _leaderName = value; }
		}
		/// <summary>
		/// Nested VLimit under tag 5. It is null by default and after decoding a message without
		/// it, so check it before use.
		/// </summary>
		private VLimit _member = null;
		[ProtoMember(5, IsRequired = false, Name=@"member", DataFormat = DataFormat.Default)]
		[System.ComponentModel.DefaultValue(null)]
		public VLimit member
		{
			get { return _member; }
			set { _member = value; }
		}
		/// <summary>
		/// Int under tag 6 with DefaultValue 0, so a value of 0 is skipped on write.
		/// </summary>
		private int _shengwang = default(int);
		[ProtoMember(6, IsRequired = false, Name=@"shengwang", DataFormat = DataFormat.TwosComplement)]
		[System.ComponentModel.DefaultValue(default(int))]
		public int shengwang
		{
			get { return _shengwang; }
			set { _shengwang = value; }
		}
		private int _starId = default(int);
		[ProtoMember(7, IsRequired = false, Name=@"starId", DataFormat = DataFormat.TwosComplement)]
		[System.ComponentModel.DefaultValue(default(int))]
		public int starId
		{
			get { return _starId; }
			set { _starId = value; }
		}
		private int _exp = default(int);
		[ProtoMember(8, IsRequired = false, Name=@"exp", DataFormat = DataFormat.TwosComplement)]
		[System.ComponentModel.DefaultValue(default(int))]
		public int exp
		{
			get { return _exp; }
			set { _exp = value; }
		}
		/// <summary>
		/// Free text whose default is the empty string, so an empty notice is not written at all.
		/// </summary>
		private string _notice = "";
		[ProtoMember(9, IsRequired = false, Name=@"notice", DataFormat = DataFormat.Default)]
		[System.ComponentModel.DefaultValue("")]
		public string notice
		{
			get { return _notice; }
			set { _notice = value; }
		}
		/// <summary>
		/// FixedSize floats always take four bytes each on the wire, and a value of 0 is skipped
		/// because it equals DefaultValue. For example, steelAdd 1.5 is written as a four-byte
		/// float under tag 10.
		/// </summary>
		private float _steelAdd = default(float);
		[ProtoMember(10, IsRequired = false, Name=@"steelAdd", DataFormat = DataFormat.FixedSize)]
		[System.ComponentModel.DefaultValue(default(float))]
		public float steelAdd
		{
			get { return _steelAdd; }
			set { _steelAdd = value; }
		}
		private float _crystalAdd = default(float);
		[ProtoMember(11, IsRequired = false, Name=@"crystalAdd", DataFormat = DataFormat.FixedSize)]
		[System.ComponentModel.DefaultValue(default(float))]
		public float crystalAdd
		{
			get { return _crystalAdd; }
			set { _crystalAdd = value; }
		}
		private float _h2Add = default(float);
		[ProtoMember(12, IsRequired = false, Name=@"h2Add", DataFormat = DataFormat.FixedSize)]
		[System.ComponentModel.DefaultValue(default(float))]
		public float h2Add
		{
			get { return _h2Add; }
			set { _h2Add = value; }
		}
		private float _waterAdd = default(float);
		[ProtoMember(13, IsRequired = false, Name=@"waterAdd", DataFormat = DataFormat.FixedSize)]
		[System.ComponentModel.DefaultValue(default(float))]
		public float waterAdd
		{
			get { return _waterAdd; }
			set { _waterAdd = value; }
		}
		/// <summary>
		/// Tags 14 to 17 share their prefixes with the float fields under tags 10 to 13, but they
		/// are ints in varint form, so they hold whole numbers only.
		/// </summary>
		private int _steelCityAdd = default(int);
		[ProtoMember(14, IsRequired = false, Name=@"steelCityAdd", DataFormat = DataFormat.TwosComplement)]
		[System.ComponentModel.DefaultValue(default(int))]
		public int steelCityAdd
		{
			get { return _steelCityAdd; }
			set { _steelCityAdd = value; }
		}
		private int _crystalCityAdd = default(int);
		[ProtoMember(15, IsRequired = false, Name=@"crystalCityAdd", DataFormat = DataFormat.TwosComplement)]
		[System.ComponentModel.DefaultValue(default(int))]
		public int crystalCityAdd
		{
			get { return _crystalCityAdd; }
			set { _crystalCityAdd = value; }
		}
		private int _h2CityAdd = default(int);
		[ProtoMember(16, IsRequired = false, Name=@"h2CityAdd", DataFormat = DataFormat.TwosComplement)]
		[System.ComponentModel.DefaultValue(default(int))]
		public int h2CityAdd
		{
			get { return _h2CityAdd; }
			set { _h2CityAdd = value; }
		}
		private int _waterCityAdd = default(int);
		[ProtoMember(17, IsRequired = false, Name=@"waterCityAdd", DataFormat = DataFormat.TwosComplement)]
		[System.ComponentModel.DefaultValue(default(int))]
		public int waterCityAdd
		{
			get { return _waterCityAdd; }
			set { _waterCityAdd = value; }
		}
		/// <summary>
		/// Only true is written; false is the DefaultValue and is also what a missing field reads
		/// as.
		/// </summary>
		private bool _isOccupied = default(bool);
		[ProtoMember(18, IsRequired = false, Name=@"isOccupied", DataFormat = DataFormat.Default)]
		[System.ComponentModel.DefaultValue(default(bool))]
		public bool isOccupied
		{
			get { return _isOccupied; }
			set { _isOccupied = value; }
		}
		/// <summary>
		/// Holds fields whose tags this class does not declare. GetExtensionObject creates it on
		/// demand, so those fields can be written back when the object is serialized again.
		/// </summary>
		private IExtension extensionObject;
		IExtension IExtensible.GetExtensionObject(bool createIfMissing)
		{ return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
	}
}
