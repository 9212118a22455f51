/*
 * Contract that describes one entry with integers cId and rate and a repeated list of 64-bit hero
 * ids. It has no MsgID constant and serves as the element type of SkillNotice.skill.
 */
using System;
using ProtoBuf;

namespace Message
{
	[ProtoContract(Name=@"SkillInfo")]
	[Serializable]
	public class SkillInfo : IExtensible
	{
		public SkillInfo() {}
		
		private int _cId = default(int);
		[ProtoMember(1, IsRequired = false, Name=@"cId", DataFormat = DataFormat.TwosComplement)]
		[System.ComponentModel.DefaultValue(default(int))]
		public int cId
		{
			get { return _cId; }
			set { _cId = value; }
		}
		private int _rate = default(int);
		/// <summary>
		/// Varint int; 0 is the default and is not written.
		/// </summary>
		[ProtoMember(2, IsRequired = false, Name=@"rate", DataFormat = DataFormat.TwosComplement)]
		[System.ComponentModel.DefaultValue(default(int))]
		public int rate
		{
			get { return _rate; }
			set { _rate = value; }
		}
		private readonly System.Collections.Generic.List<long> _learnHeroIdList = new System.Collections.Generic.List<long>();
		/// <summary>
		/// Unpacked repeated longs, one tagged varint per id; the list is read-only and filled in
		/// place.
		/// </summary>
		[ProtoMember(3, Name=@"learnHeroIdList", DataFormat = DataFormat.TwosComplement)]
		public System.Collections.Generic.List<long> learnHeroIdList
		{
			get { return _learnHeroIdList; }
		}
		
		private IExtension extensionObject;
		IExtension IExtensible.GetExtensionObject(bool createIfMissing)
		{ return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
	}
}
