/*
 * Protobuf-net contract for one mark: user name, mark name and description strings, a Point, a
 * long mark time, an int star id and a UnionJobType. It has seven optional fields under tags 1 to
 * 7, and omitted ones read back as their declared defaults.
 */
using System;
using ProtoBuf;

namespace Message
{
	[ProtoContract(Name=@"UnionMarkInfo")]
	[Serializable]
	public class UnionMarkInfo : IExtensible
	{
		public UnionMarkInfo() {}
		
		private string _userName = "";
		[ProtoMember(1, IsRequired = false, Name=@"userName", DataFormat = DataFormat.Default)]
		[System.ComponentModel.DefaultValue("")]
		public string userName
		{
			get { return _userName; }
			set { _userName = value; }
		}
		private string _markName = "";
		[ProtoMember(2, IsRequired = false, Name=@"markName", DataFormat = DataFormat.Default)]
		[System.ComponentModel.DefaultValue("")]
		public string markName
		{
			get { return _markName; }
			set { _markName = value; }
		}
		/// <summary>
		/// Null by default and after decoding a message without tag 3, so callers must check it.
		/// </summary>
		private Point _point = null;
		[ProtoMember(3, IsRequired = false, Name=@"point", DataFormat = DataFormat.Default)]
		[System.ComponentModel.DefaultValue(null)]
		public Point point
		{
			get { return _point; }
			set { _point = value; }
		}
		private long _markTime = default(long);
		[ProtoMember(4, IsRequired = false, Name=@"markTime", DataFormat = DataFormat.TwosComplement)]
		[System.ComponentModel.DefaultValue(default(long))]
		public long markTime
		{
			get { return _markTime; }
			set { _markTime = value; }
		}
		private int _starId = default(int);
		[ProtoMember(5, IsRequired = false, Name=@"starId", DataFormat = DataFormat.TwosComplement)]
		[System.ComponentModel.DefaultValue(default(int))]
		public int starId
		{
			get { return _starId; }
			set { _starId = value; }
		}
		/// <summary>
		/// Defaults to UnionJobType.leader, value 0, which is also its DefaultValue. A leader mark
		/// omits this field, so an unset type cannot be told from leader.
		/// </summary>
		private UnionJobType _type = UnionJobType.leader;
		[ProtoMember(6, IsRequired = false, Name=@"type", DataFormat = DataFormat.TwosComplement)]
		[System.ComponentModel.DefaultValue(UnionJobType.leader)]
		public UnionJobType type
		{
			get { return _type; }
			set { _type = value; }
		}
		/// <summary>
		/// Tag 7 comes last although it is a string like tags 1 and 2; only the tag fixes its place
		/// on the wire.
		/// </summary>
		private string _markDes = "";
		[ProtoMember(7, IsRequired = false, Name=@"markDes", DataFormat = DataFormat.Default)]
		[System.ComponentModel.DefaultValue("")]
		public string markDes
		{
			get { return _markDes; }
			set { _markDes = value; }
		}
		private IExtension extensionObject;
		IExtension IExtensible.GetExtensionObject(bool createIfMissing)
		{ return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
	}
}
