/*
 * Pairs a city number with an integer recruit value under tags 1 and 2; both default to zero and
 * are then left out, so an all-zero instance with no extension data encodes to no bytes.
 */
using System;
using ProtoBuf;

namespace Message
{
	[ProtoContract(Name=@"CityRecruit")]
	[Serializable]
	public class CityRecruit : IExtensible
	{
		public CityRecruit() {}
		
		private int _cityId = default(int);
		[ProtoMember(1, IsRequired = false, Name=@"cityId", DataFormat = DataFormat.TwosComplement)]
		[System.ComponentModel.DefaultValue(default(int))]
		public int cityId
		{
			get { return _cityId; }
			set { _cityId = value; }
		}
		/// <summary>
		/// No range check; a negative value is accepted and costs ten bytes on the wire.
		/// </summary>
		private int _recruit = default(int);
		[ProtoMember(2, IsRequired = false, Name=@"recruit", DataFormat = DataFormat.TwosComplement)]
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
