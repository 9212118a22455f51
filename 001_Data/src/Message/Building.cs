/*
 * Protobuf-net message holding only an int cId; City.buildingList carries a list of them, and a
 * cId of 0 is not sent.
 */
using System;
using ProtoBuf;

namespace Message
{
	[ProtoContract(Name=@"Building")]
	[Serializable]
	public class Building : IExtensible
	{
		public Building() {}
		
		private int _cId = default(int);
		[ProtoMember(1, IsRequired = false, Name=@"cId", DataFormat = DataFormat.TwosComplement)]
		[System.ComponentModel.DefaultValue(default(int))]
		public int cId
		{
			get { return _cId; }
			set { _cId = value; }
		}
		private IExtension extensionObject;
		IExtension IExtensible.GetExtensionObject(bool createIfMissing)
		{ return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
	}
}
