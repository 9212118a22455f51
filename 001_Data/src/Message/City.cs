/*
 * Protobuf-net message describing a city: a Point coordinate, element type, name, level, star id
 * and recruit value, plus repeated army and building lists. MapTile.MCityCoord reads coord as the
 * centre of the city it finds by star and coordinate.
 */
using System;
using ProtoBuf;

namespace Message
{
	[ProtoContract(Name=@"City")]
	[Serializable]
	public class City : IExtensible
	{
		public City() {}
		
		/// <summary>
		/// coord is a nested Point and reads as null when absent.
		/// </summary>
		private Point _coord = null;
		[ProtoMember(1, IsRequired = false, Name=@"coord", DataFormat = DataFormat.Default)]
		[System.ComponentModel.DefaultValue(null)]
		public Point coord
		{
			get { return _coord; }
			set { _coord = value; }
		}
		private int _elementType = default(int);
		[ProtoMember(2, IsRequired = false, Name=@"elementType", DataFormat = DataFormat.TwosComplement)]
		[System.ComponentModel.DefaultValue(default(int))]
		public int elementType
		{
			get { return _elementType; }
			set { _elementType = value; }
		}
		/// <summary>
		/// name defaults to the empty string, so after deserialization it is not null unless code
		/// sets it to null.
		/// </summary>
		private string _name = "";
		[ProtoMember(3, IsRequired = false, Name=@"name", DataFormat = DataFormat.Default)]
		[System.ComponentModel.DefaultValue("")]
		public string name
		{
			get { return _name; }
			set { _name = value; }
		}
		private int _uId = default(int);
		[ProtoMember(4, IsRequired = false, Name=@"uId", DataFormat = DataFormat.TwosComplement)]
		[System.ComponentModel.DefaultValue(default(int))]
		public int uId
		{
			get { return _uId; }
			set { _uId = value; }
		}
		private int _level = default(int);
		[ProtoMember(5, IsRequired = false, Name=@"level", DataFormat = DataFormat.TwosComplement)]
		[System.ComponentModel.DefaultValue(default(int))]
		public int level
		{
			get { return _level; }
			set { _level = value; }
		}
		/// <summary>
		/// armyList and buildingList have getters only; deserializing appends to the existing lists
		/// rather than replacing them.
		/// </summary>
		private readonly System.Collections.Generic.List<Army> _armyList = new System.Collections.Generic.List<Army>();
		[ProtoMember(6, Name=@"armyList", DataFormat = DataFormat.Default)]
		public System.Collections.Generic.List<Army> armyList
		{
			get { return _armyList; }
		}
		
		private int _starId = default(int);
		[ProtoMember(7, IsRequired = false, Name=@"starId", DataFormat = DataFormat.TwosComplement)]
		[System.ComponentModel.DefaultValue(default(int))]
		public int starId
		{
			get { return _starId; }
			set { _starId = value; }
		}
		private readonly System.Collections.Generic.List<Building> _buildingList = new System.Collections.Generic.List<Building>();
		[ProtoMember(8, Name=@"buildingList", DataFormat = DataFormat.Default)]
		public System.Collections.Generic.List<Building> buildingList
		{
			get { return _buildingList; }
		}
		
		private int _recruit = default(int);
		[ProtoMember(9, IsRequired = false, Name=@"recruit", DataFormat = DataFormat.TwosComplement)]
		[System.ComponentModel.DefaultValue(default(int))]
		public int recruit
		{
			get { return _recruit; }
			set { _recruit = value; }
		}
		private IExtension extensionObject;
		IExtension IExtensible.GetExtensionObject(bool createIfMissing)
		{ return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
	}
}
