/*
 * Reply holding twenty-four required integers in six groups of four, Territory, Building, Union,
 * City, Cost and Chief, each with Steel, Crystal, H and Water. The class has no logic: it maps
 * these counters to protobuf tags 1 to 24 in that group order, and the nested enum pairs it with
 * 101106. Every field is required, so every encoding holds all twenty-four key-value pairs, even
 * zeros.
 */
using System;
using ProtoBuf;

namespace Message
{
	[ProtoContract(Name=@"ResResourceBonus")]
	[Serializable]
	public class ResResourceBonus : IExtensible
	{
		public ResResourceBonus() {}
		
		/// <summary>
		/// Tags 1 to 4 hold the Territory group; every tag up to 15 fits its key in one byte, for
		/// example tag 1 with varint wire type gives 0x08.
		/// </summary>
		private int _TerritoryProSteel;
		[ProtoMember(1, IsRequired = true, Name=@"TerritoryProSteel", DataFormat = DataFormat.TwosComplement)]
		public int TerritoryProSteel
		{
			get { return _TerritoryProSteel; }
			set { _TerritoryProSteel = value; }
		}
		private int _TerritoryProCrystal;
		[ProtoMember(2, IsRequired = true, Name=@"TerritoryProCrystal", DataFormat = DataFormat.TwosComplement)]
		public int TerritoryProCrystal
		{
			get { return _TerritoryProCrystal; }
			set { _TerritoryProCrystal = value; }
		}
		private int _TerritoryProH;
		[ProtoMember(3, IsRequired = true, Name=@"TerritoryProH", DataFormat = DataFormat.TwosComplement)]
		public int TerritoryProH
		{
			get { return _TerritoryProH; }
			set { _TerritoryProH = value; }
		}
		private int _TerritoryProWater;
		[ProtoMember(4, IsRequired = true, Name=@"TerritoryProWater", DataFormat = DataFormat.TwosComplement)]
		public int TerritoryProWater
		{
			get { return _TerritoryProWater; }
			set { _TerritoryProWater = value; }
		}
		/// <summary>
		/// Building group, tags 5 to 8; tag 8 shifted left by three gives the key byte 0x40.
		/// </summary>
		private int _BuildingProSteel;
		[ProtoMember(5, IsRequired = true, Name=@"BuildingProSteel", DataFormat = DataFormat.TwosComplement)]
		public int BuildingProSteel
		{
			get { return _BuildingProSteel; }
			set { _BuildingProSteel = value; }
		}
		private int _BuildingProCrystal;
		[ProtoMember(6, IsRequired = true, Name=@"BuildingProCrystal", DataFormat = DataFormat.TwosComplement)]
		public int BuildingProCrystal
		{
			get { return _BuildingProCrystal; }
			set { _BuildingProCrystal = value; }
		}
		private int _BuildingProH;
		[ProtoMember(7, IsRequired = true, Name=@"BuildingProH", DataFormat = DataFormat.TwosComplement)]
		public int BuildingProH
		{
			get { return _BuildingProH; }
			set { _BuildingProH = value; }
		}
		private int _BuildingProWater;
		[ProtoMember(8, IsRequired = true, Name=@"BuildingProWater", DataFormat = DataFormat.TwosComplement)]
		public int BuildingProWater
		{
			get { return _BuildingProWater; }
			set { _BuildingProWater = value; }
		}
		/// <summary>
		/// Union group, tags 9 to 12; TwosComplement means a negative value takes ten bytes, while
		/// 0 through 127 take one.
		/// </summary>
		private int _UnionProSteel;
		[ProtoMember(9, IsRequired = true, Name=@"UnionProSteel", DataFormat = DataFormat.TwosComplement)]
		public int UnionProSteel
		{
			get { return _UnionProSteel; }
			set { _UnionProSteel = value; }
		}
		private int _UnionProCrystal;
		[ProtoMember(10, IsRequired = true, Name=@"UnionProCrystal", DataFormat = DataFormat.TwosComplement)]
		public int UnionProCrystal
		{
			get { return _UnionProCrystal; }
			set { _UnionProCrystal = value; }
		}
		private int _UnionProH;
		[ProtoMember(11, IsRequired = true, Name=@"UnionProH", DataFormat = DataFormat.TwosComplement)]
		public int UnionProH
		{
			get { return _UnionProH; }
			set { _UnionProH = value; }
		}
		private int _UnionProWater;
		[ProtoMember(12, IsRequired = true, Name=@"UnionProWater", DataFormat = DataFormat.TwosComplement)]
		public int UnionProWater
		{
			get { return _UnionProWater; }
			set { _UnionProWater = value; }
		}
		/// <summary>
		/// City group, tags 13 to 16. Tag 16 is the first whose key needs two bytes: 16 shifted
		/// left by three is 128, written as 0x80 0x01.
		/// </summary>
		private int _CityProSteel;
		[ProtoMember(13, IsRequired = true, Name=@"CityProSteel", DataFormat = DataFormat.TwosComplement)]
		public int CityProSteel
		{
			get { return _CityProSteel; }
			set { _CityProSteel = value; }
		}
		private int _CityProCrystal;
		[ProtoMember(14, IsRequired = true, Name=@"CityProCrystal", DataFormat = DataFormat.TwosComplement)]
		public int CityProCrystal
		{
			get { return _CityProCrystal; }
			set { _CityProCrystal = value; }
		}
		private int _CityProH;
		[ProtoMember(15, IsRequired = true, Name=@"CityProH", DataFormat = DataFormat.TwosComplement)]
		public int CityProH
		{
			get { return _CityProH; }
			set { _CityProH = value; }
		}
		private int _CityProWater;
		[ProtoMember(16, IsRequired = true, Name=@"CityProWater", DataFormat = DataFormat.TwosComplement)]
		public int CityProWater
		{
			get { return _CityProWater; }
			set { _CityProWater = value; }
		}
		/// <summary>
		/// Cost group, tags 17 to 20; these keys take two bytes each, so a zero here costs three
		/// bytes in total.
		/// </summary>
		private int _CostSteel;
		[ProtoMember(17, IsRequired = true, Name=@"CostSteel", DataFormat = DataFormat.TwosComplement)]
		public int CostSteel
		{
			get { return _CostSteel; }
			set { _CostSteel = value; }
		}
		private int _CostCrystal;
		[ProtoMember(18, IsRequired = true, Name=@"CostCrystal", DataFormat = DataFormat.TwosComplement)]
		public int CostCrystal
		{
			get { return _CostCrystal; }
			set { _CostCrystal = value; }
		}
		private int _CostH;
		[ProtoMember(19, IsRequired = true, Name=@"CostH", DataFormat = DataFormat.TwosComplement)]
		public int CostH
		{
			get { return _CostH; }
			set { _CostH = value; }
		}
		private int _CostWater;
		[ProtoMember(20, IsRequired = true, Name=@"CostWater", DataFormat = DataFormat.TwosComplement)]
		public int CostWater
		{
			get { return _CostWater; }
			set { _CostWater = value; }
		}
		/// <summary>
		/// Chief group, tags 21 to 24, last in the message. A message of all zeros takes 15 × 2 + 9
		/// × 3 = 57 bytes: 30 for tags 1 to 15 and 27 for tags 16 to 24.
		/// </summary>
		private int _ChiefProSteel;
		[ProtoMember(21, IsRequired = true, Name=@"ChiefProSteel", DataFormat = DataFormat.TwosComplement)]
		public int ChiefProSteel
		{
			get { return _ChiefProSteel; }
			set { _ChiefProSteel = value; }
		}
		private int _ChiefProCrystal;
		[ProtoMember(22, IsRequired = true, Name=@"ChiefProCrystal", DataFormat = DataFormat.TwosComplement)]
		public int ChiefProCrystal
		{
			get { return _ChiefProCrystal; }
			set { _ChiefProCrystal = value; }
		}
		private int _ChiefProH;
		[ProtoMember(23, IsRequired = true, Name=@"ChiefProH", DataFormat = DataFormat.TwosComplement)]
		public int ChiefProH
		{
			get { return _ChiefProH; }
			set { _ChiefProH = value; }
		}
		private int _ChiefProWater;
		[ProtoMember(24, IsRequired = true, Name=@"ChiefProWater", DataFormat = DataFormat.TwosComplement)]
		public int ChiefProWater
		{
			get { return _ChiefProWater; }
			set { _ChiefProWater = value; }
		}
		/// <summary>
		/// Fields whose tags this class does not declare are kept here. The object is created only
		/// when createIfMissing is true, so those fields survive a decode followed by an encode.
		/// </summary>
		private IExtension extensionObject;
		IExtension IExtensible.GetExtensionObject(bool createIfMissing)
		{ return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
		
	  [ProtoContract(Name=@"MsgID")]
		public enum MsgID
		{
			
			[ProtoEnum(Name=@"eMsgID", Value=101106)]
			eMsgID = 101106
		}
	}
}
