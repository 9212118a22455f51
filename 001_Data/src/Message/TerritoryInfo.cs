/*
 * Protobuf-net contract for one territory entry: an int type, tile and star ids, an optional
 * Point, a leader name and a long leader id. All six fields are optional, so a reader sees
 * defaults for anything the sender left out.
 */
using System;
using ProtoBuf;

namespace Message
{
	[ProtoContract(Name=@"TerritoryInfo")]
	[Serializable]
	public class TerritoryInfo : IExtensible
	{
		public TerritoryInfo() {}
		
		/// <summary>
		/// A plain int rather than an enum, so nothing here limits its range. 0 is both the default
		/// and the value of a missing field.
		/// </summary>
		private int _type = default(int);
		[ProtoMember(1, IsRequired = false, Name=@"type", DataFormat = DataFormat.TwosComplement)]
		[System.ComponentModel.DefaultValue(default(int))]
		public int type
		{
			get { return _type; }
			set { _type = value; }
		}
		private int _tileId = default(int);
		[ProtoMember(2, IsRequired = false, Name=@"tileId", DataFormat = DataFormat.TwosComplement)]
		[System.ComponentModel.DefaultValue(default(int))]
		public int tileId
		{
			get { return _tileId; }
			set { _tileId = value; }
		}
		private int _starId = default(int);
		[ProtoMember(3, IsRequired = false, Name=@"starId", DataFormat = DataFormat.TwosComplement)]
		[System.ComponentModel.DefaultValue(default(int))]
		public int starId
		{
			get { return _starId; }
			set { _starId = value; }
		}
		/// <summary>
		/// Null when field 4 is absent, so check it before use.
		/// </summary>
		private Point _point = null;
		[ProtoMember(4, IsRequired = false, Name=@"point", DataFormat = DataFormat.Default)]
		[System.ComponentModel.DefaultValue(null)]
		public Point point
		{
			get { return _point; }
			set { _point = value; }
		}
		private string _leaderName = "";
		[ProtoMember(5, IsRequired = false, Name=@"leaderName", DataFormat = DataFormat.Default)]
		[System.ComponentModel.DefaultValue("")]
		public string leaderName
		{
			get { return _leaderName; }
			set { _leaderName = value; }
		}
		/// <summary>
		/// A long, unlike the int ids above, encoded as a varint under tag 6; a value of 0 is not
		/// written.
		/// </summary>
		private long _leaderId = default(long);
		[ProtoMember(6, IsRequired = false, Name=@"leaderId", DataFormat = DataFormat.TwosComplement)]
		[System.ComponentModel.DefaultValue(default(long))]
		public long leaderId
		{
			get { return _leaderId; }
			set { _leaderId = value; }
		}
		private IExtension extensionObject;
		IExtension IExtensible.GetExtensionObject(bool createIfMissing)
		{ return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
	}
}
