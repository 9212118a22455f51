/*
 * Protobuf-net contract for one troop: two int city ids, an int uId and a repeated list of long
 * hero ids. TroopDataNotice carries a single Troop.
 */
using System;
using ProtoBuf;

namespace Message
{
	[ProtoContract(Name=@"Troop")]
	[Serializable]
	public class Troop : IExtensible
	{
		public Troop() {}
		
		private int _cityId = default(int);
		[ProtoMember(1, IsRequired = false, Name=@"cityId", DataFormat = DataFormat.TwosComplement)]
		[System.ComponentModel.DefaultValue(default(int))]
		public int cityId
		{
			get { return _cityId; }
			set { _cityId = value; }
		}
		/// <summary>
		/// A separate field from cityId under its own tag 2. The two are set and read
		/// independently, so nothing keeps them equal.
		/// </summary>
		private int _curCityId = default(int);
		[ProtoMember(2, IsRequired = false, Name=@"curCityId", DataFormat = DataFormat.TwosComplement)]
		[System.ComponentModel.DefaultValue(default(int))]
		public int curCityId
		{
			get { return _curCityId; }
			set { _curCityId = value; }
		}
		private int _uId = default(int);
		[ProtoMember(3, IsRequired = false, Name=@"uId", DataFormat = DataFormat.TwosComplement)]
		[System.ComponentModel.DefaultValue(default(int))]
		public int uId
		{
			get { return _uId; }
			set { _uId = value; }
		}
		/// <summary>
		/// Readonly list of longs. Merging into an existing instance appends to the ids already
		/// present instead of replacing them.
		/// </summary>
		private readonly System.Collections.Generic.List<long> _HeroIdList = new System.Collections.Generic.List<long>();
		[ProtoMember(4, Name=@"HeroIdList", DataFormat = DataFormat.TwosComplement)]
		public System.Collections.Generic.List<long> HeroIdList
		{
			get { return _HeroIdList; }
		}
		
		private IExtension extensionObject;
		IExtension IExtensible.GetExtensionObject(bool createIfMissing)
		{ return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
	}
}
