/*
 * Pairs a city number with the armies held for it, as a protobuf-net message: tag 1 is cityId and
 * tag 2 is the repeated Army entries.
 */
using System;
using ProtoBuf;

namespace Message
{
	[ProtoContract(Name=@"CityArmy")]
	[Serializable]
	public class CityArmy : IExtensible
	{
		public CityArmy() {}
		
		private int _cityId = default(int);
		[ProtoMember(1, IsRequired = false, Name=@"cityId", DataFormat = DataFormat.TwosComplement)]
		[System.ComponentModel.DefaultValue(default(int))]
		public int cityId
		{
			get { return _cityId; }
			set { _cityId = value; }
		}
		/// <summary>
		/// Readonly and get-only, so the list is never null; deserialization appends each incoming
		/// Army to it, and an empty list adds no bytes.
		/// </summary>
		private readonly System.Collections.Generic.List<Army> _armyList = new System.Collections.Generic.List<Army>();
		[ProtoMember(2, Name=@"armyList", DataFormat = DataFormat.Default)]
		public System.Collections.Generic.List<Army> armyList
		{
			get { return _armyList; }
		}
		
		private IExtension extensionObject;
		IExtension IExtensible.GetExtensionObject(bool createIfMissing)
		{ return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
	}
}
