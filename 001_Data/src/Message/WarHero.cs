/*
 * One hero's battle state as a protobuf message with 16 optional fields, all ints or bools
 * defaulting to 0 or false. The begin/end pairs sit on tags that do not follow declaration order:
 * levelBegin is 8 and levelEnd is 4, soldierBegin is 6 and soldierEnd is 5. Only the tag numbers
 * fix the wire layout, so members can be reordered in source, but their numbers must match the
 * peer's. WarUser keeps a list of these.
 */
using System;
using ProtoBuf;

namespace Message
{
	[ProtoContract(Name=@"WarHero")]
	[Serializable]
	public class WarHero : IExtensible
	{
		public WarHero() {}
		
		/// <summary>
		/// Fields 1 to 15 take a one-byte key on the wire, computed as tag shifted left by 3 OR
		/// wire type. For example, field 1 as a varint gives 0x08.
		/// </summary>
		private int _cId = default(int);
		[ProtoMember(1, IsRequired = false, Name=@"cId", DataFormat = DataFormat.TwosComplement)]
		[System.ComponentModel.DefaultValue(default(int))]
		public int cId
		{
			get { return _cId; }
			set { _cId = value; }
		}
		private int _soldierCId = default(int);
		[ProtoMember(2, IsRequired = false, Name=@"soldierCId", DataFormat = DataFormat.TwosComplement)]
		[System.ComponentModel.DefaultValue(default(int))]
		public int soldierCId
		{
			get { return _soldierCId; }
			set { _soldierCId = value; }
		}
		/// <summary>
		/// A bool is sent as varint 1 when true and omitted when false, since false is the
		/// DefaultValue.
		/// </summary>
		private bool _beAwake = default(bool);
		[ProtoMember(3, IsRequired = false, Name=@"beAwake", DataFormat = DataFormat.Default)]
		[System.ComponentModel.DefaultValue(default(bool))]
		public bool beAwake
		{
			get { return _beAwake; }
			set { _beAwake = value; }
		}
		private int _levelEnd = default(int);
		[ProtoMember(4, IsRequired = false, Name=@"levelEnd", DataFormat = DataFormat.TwosComplement)]
		[System.ComponentModel.DefaultValue(default(int))]
		public int levelEnd
		{
			get { return _levelEnd; }
			set { _levelEnd = value; }
		}
		/// <summary>
		/// soldierEnd (tag 5) is declared before soldierBegin (tag 6). They are independent ints,
		/// and nothing here keeps one above or below the other.
		/// </summary>
		private int _soldierEnd = default(int);
		[ProtoMember(5, IsRequired = false, Name=@"soldierEnd", DataFormat = DataFormat.TwosComplement)]
		[System.ComponentModel.DefaultValue(default(int))]
		public int soldierEnd
		{
			get { return _soldierEnd; }
			set { _soldierEnd = value; }
		}
		private int _soldierBegin = default(int);
		[ProtoMember(6, IsRequired = false, Name=@"soldierBegin", DataFormat = DataFormat.TwosComplement)]
		[System.ComponentModel.DefaultValue(default(int))]
		public int soldierBegin
		{
			get { return _soldierBegin; }
			set { _soldierBegin = value; }
		}
		private int _advanceCount = default(int);
		[ProtoMember(7, IsRequired = false, Name=@"advanceCount", DataFormat = DataFormat.TwosComplement)]
		[System.ComponentModel.DefaultValue(default(int))]
		public int advanceCount
		{
			get { return _advanceCount; }
			set { _advanceCount = value; }
		}
		/// <summary>
		/// levelBegin takes tag 8 although levelEnd took 4. A peer that swapped these numbers would
		/// read each value into the other field.
		/// </summary>
		private int _levelBegin = default(int);
		[ProtoMember(8, IsRequired = false, Name=@"levelBegin", DataFormat = DataFormat.TwosComplement)]
		[System.ComponentModel.DefaultValue(default(int))]
		public int levelBegin
		{
			get { return _levelBegin; }
			set { _levelBegin = value; }
		}
		private int _exp = default(int);
		[ProtoMember(9, IsRequired = false, Name=@"exp", DataFormat = DataFormat.TwosComplement)]
		[System.ComponentModel.DefaultValue(default(int))]
		public int exp
		{
			get { return _exp; }
			set { _exp = value; }
		}
		private bool _beDie = default(bool);
		[ProtoMember(10, IsRequired = false, Name=@"beDie", DataFormat = DataFormat.Default)]
		[System.ComponentModel.DefaultValue(default(bool))]
		public bool beDie
		{
			get { return _beDie; }
			set { _beDie = value; }
		}
		private int _hurtAtk = default(int);
		[ProtoMember(11, IsRequired = false, Name=@"hurtAtk", DataFormat = DataFormat.TwosComplement)]
		[System.ComponentModel.DefaultValue(default(int))]
		public int hurtAtk
		{
			get { return _hurtAtk; }
			set { _hurtAtk = value; }
		}
		private int _hurtSkill = default(int);
		[ProtoMember(12, IsRequired = false, Name=@"hurtSkill", DataFormat = DataFormat.TwosComplement)]
		[System.ComponentModel.DefaultValue(default(int))]
		public int hurtSkill
		{
			get { return _hurtSkill; }
			set { _hurtSkill = value; }
		}
		private int _skillTrigger = default(int);
		[ProtoMember(13, IsRequired = false, Name=@"skillTrigger", DataFormat = DataFormat.TwosComplement)]
		[System.ComponentModel.DefaultValue(default(int))]
		public int skillTrigger
		{
			get { return _skillTrigger; }
			set { _skillTrigger = value; }
		}
		private int _recoverCount = default(int);
		[ProtoMember(14, IsRequired = false, Name=@"recoverCount", DataFormat = DataFormat.TwosComplement)]
		[System.ComponentModel.DefaultValue(default(int))]
		public int recoverCount
		{
			get { return _recoverCount; }
			set { _recoverCount = value; }
		}
		/// <summary>
		/// hurtAtk, hurtSkill and solderHurt are separate ints; no total is computed from them
		/// here.
		/// </summary>
		private int _solderHurt = default(int);
		[ProtoMember(15, IsRequired = false, Name=@"solderHurt", DataFormat = DataFormat.TwosComplement)]
		[System.ComponentModel.DefaultValue(default(int))]
		public int solderHurt
		{
			get { return _solderHurt; }
			set { _solderHurt = value; }
		}
		/// <summary>
		/// pos is field 16, the first tag whose key needs two bytes: 16 shifted left by 3 is 128,
		/// which no longer fits in one varint byte.
		/// </summary>
		private int _pos = default(int);
		[ProtoMember(16, IsRequired = false, Name=@"pos", DataFormat = DataFormat.TwosComplement)]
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
