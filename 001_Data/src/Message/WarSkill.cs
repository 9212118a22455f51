/*
 * Pairs two optional ints, cId and pos, as protobuf fields 1 and 2. WarRoundData lists these, and
 * WarHero also has fields named cId and pos. Both default to 0, so a zero value is not written.
 */
using System;
using ProtoBuf;

namespace Message
{
	[ProtoContract(Name=@"WarSkill")]
	[Serializable]
	public class WarSkill : IExtensible
	{
		public WarSkill() {}
		
		private int _cId = default(int);
		[ProtoMember(1, IsRequired = false, Name=@"cId", DataFormat = DataFormat.TwosComplement)]
		[System.ComponentModel.DefaultValue(default(int))]
		public int cId
		{
			get { return _cId; }
			set { _cId = value; }
		}
		private int _pos = default(int);
		[ProtoMember(2, IsRequired = false, Name=@"pos", DataFormat = DataFormat.TwosComplement)]
		[System.ComponentModel.DefaultValue(default(int))]
		public int pos
		{
			get { return _pos; }
			set { _pos = value; }
		}
		private IExtension extensionObject;
		IExtension IExtensible.GetExtensionObject(bool createIfMissing)
		{ return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
	}
}
