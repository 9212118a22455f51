/*
 * Describes the state of one map tile as a protobuf-net message. It holds an element type, a
 * building name, a Point coordinate, a star id and a VLimit durability. It also holds two union
 * ids, a player id, a MapTradeCId and a building flag. MapTiledNotice sends lists of these tiles.
 * All ten fields are optional, and an absent field keeps its initializer, which equals its
 * DefaultValue.
 */
using System;
using ProtoBuf;

namespace Message
{
	[ProtoContract(Name=@"MapTileInfo")]
	[Serializable]
	public class MapTileInfo : IExtensible
	{
		public MapTileInfo() {}
		
		private int _elementType = default(int);
		[ProtoMember(1, IsRequired = false, Name=@"elementType", DataFormat = DataFormat.TwosComplement)]
		[System.ComponentModel.DefaultValue(default(int))]
		public int elementType
		{
			get { return _elementType; }
			set { _elementType = value; }
		}
		private string _buildingName = "";
		[ProtoMember(2, IsRequired = false, Name=@"buildingName", DataFormat = DataFormat.Default)]
		[System.ComponentModel.DefaultValue("")]
		public string buildingName
		{
			get { return _buildingName; }
			set { _buildingName = value; }
		}
		private Point _coord = null;
		[ProtoMember(3, IsRequired = false, Name=@"coord", DataFormat = DataFormat.Default)]
		[System.ComponentModel.DefaultValue(null)]
		public Point coord
		{
			get { return _coord; }
			set { _coord = value; }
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
		/// durability is a nested VLimit message, length-prefixed on the wire. It is null when the
		/// tag is missing.
		/// </summary>
		private VLimit _durability = null;
		[ProtoMember(5, IsRequired = false, Name=@"durability", DataFormat = DataFormat.Default)]
		[System.ComponentModel.DefaultValue(null)]
		public VLimit durability
		{
			get { return _durability; }
			set { _durability = value; }
		}
		/// <summary>
		/// unionId and supUnionId are separate 64-bit varints under tags 6 and 7. A zero in either
		/// one is not sent and reads back as zero.
		/// </summary>
		private long _unionId = default(long);
		[ProtoMember(6, IsRequired = false, Name=@"unionId", DataFormat = DataFormat.TwosComplement)]
		[System.ComponentModel.DefaultValue(default(long))]
		public long unionId
		{
			get { return _unionId; }
			set { _unionId = value; }
		}
		private long _supUnionId = default(long);
		[ProtoMember(7, IsRequired = false, Name=@"supUnionId", DataFormat = DataFormat.TwosComplement)]
		[System.ComponentModel.DefaultValue(default(long))]
		public long supUnionId
		{
			get { return _supUnionId; }
			set { _supUnionId = value; }
		}
		private long _playerId = default(long);
		[ProtoMember(8, IsRequired = false, Name=@"playerId", DataFormat = DataFormat.TwosComplement)]
		[System.ComponentModel.DefaultValue(default(long))]
		public long playerId
		{
			get { return _playerId; }
			set { _playerId = value; }
		}
		/// <summary>
		/// The binary data carries only tag 9 for MapTradeCId. Renaming the C# property alone
		/// leaves existing data readable, but changing the tag does not.
		/// </summary>
		private int _MapTradeCId = default(int);
		[ProtoMember(9, IsRequired = false, Name=@"MapTradeCId", DataFormat = DataFormat.TwosComplement)]
		[System.ComponentModel.DefaultValue(default(int))]
		public int MapTradeCId
		{
			get { return _MapTradeCId; }
			set { _MapTradeCId = value; }
		}
		/// <summary>
		/// isBuilding is written only when true, so false and missing read back the same.
		/// </summary>
		private bool _isBuilding = default(bool);
		[ProtoMember(10, IsRequired = false, Name=@"isBuilding", DataFormat = DataFormat.Default)]
		[System.ComponentModel.DefaultValue(default(bool))]
		public bool isBuilding
		{
			get { return _isBuilding; }
			set { _isBuilding = value; }
		}
		private IExtension extensionObject;
		IExtension IExtensible.GetExtensionObject(bool createIfMissing)
		{ return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
	}
}
