/*
 * Serializable protobuf-net contract for one soldier record. It holds two scalar ints, a repeated
 * int list and a further int count, each under a fixed field tag. The extension object keeps any
 * unknown fields.
 */
using System;
using ProtoBuf;

namespace Message
{
	[ProtoContract(Name=@"SoldierData")]
	[Serializable]
	public class SoldierData : IExtensible
	{
		public SoldierData() {}
		
		private int _soldierCid = default(int);
		/// <summary>
		/// TwosComplement writes the int as a plain varint. Because IsRequired is false and
		/// DefaultValue is 0, a value of 0 is not written and a missing field reads back as 0.
		/// </summary>
		[ProtoMember(1, IsRequired = false, Name=@"soldierCid", DataFormat = DataFormat.TwosComplement)]
		[System.ComponentModel.DefaultValue(default(int))]
		public int soldierCid
		{
			get { return _soldierCid; }
			set { _soldierCid = value; }
		}
		private int _soldierType = default(int);
		[ProtoMember(2, IsRequired = false, Name=@"soldierType", DataFormat = DataFormat.TwosComplement)]
		[System.ComponentModel.DefaultValue(default(int))]
		public int soldierType
		{
			get { return _soldierType; }
			set { _soldierType = value; }
		}
		/// <summary>
		/// Repeated field 3 has no setter, so callers fill it with Add and reading merges into this
		/// same list.
		/// </summary>
		private readonly System.Collections.Generic.List<int> _techId = new System.Collections.Generic.List<int>();
		[ProtoMember(3, Name=@"techId", DataFormat = DataFormat.TwosComplement)]
		public System.Collections.Generic.List<int> techId
		{
			get { return _techId; }
		}
		
		private int _techPointCount = default(int);
		[ProtoMember(4, IsRequired = false, Name=@"techPointCount", DataFormat = DataFormat.TwosComplement)]
		[System.ComponentModel.DefaultValue(default(int))]
		public int techPointCount
		{
			get { return _techPointCount; }
			set { _techPointCount = value; }
		}
		private IExtension extensionObject;
		IExtension IExtensible.GetExtensionObject(bool createIfMissing)
		{ return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
	}
}
