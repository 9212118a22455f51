/*
 * Carries the state of one hero: identifiers, troop and military numbers, a list of HeroStatus
 * entries, three skill numbers, a protected flag, an advancement count, experience, power, a
 * wake-skill flag and a position. Tags run 1 to 14; each scalar starts at zero or false and is
 * dropped when equal to that, and statusList is repeated. The fields are independent, and the
 * class computes nothing from them.
 */
using System;
using ProtoBuf;

namespace Message
{
	[ProtoContract(Name=@"Hero")]
	[Serializable]
	public class Hero : IExtensible
	{
		public Hero() {}
		
		private long _uId = default(long);
		[ProtoMember(1, IsRequired = false, Name=@"uId", DataFormat = DataFormat.TwosComplement)]
		[System.ComponentModel.DefaultValue(default(long))]
		public long uId
		{
			get { return _uId; }
			set { _uId = value; }
		}
		private int _troopId = default(int);
		[ProtoMember(2, IsRequired = false, Name=@"troopId", DataFormat = DataFormat.TwosComplement)]
		[System.ComponentModel.DefaultValue(default(int))]
		public int troopId
		{
			get { return _troopId; }
			set { _troopId = value; }
		}
		private int _military = default(int);
		[ProtoMember(3, IsRequired = false, Name=@"military", DataFormat = DataFormat.TwosComplement)]
		[System.ComponentModel.DefaultValue(default(int))]
		public int military
		{
			get { return _military; }
			set { _military = value; }
		}
		/// <summary>
		/// Repeated tag 4, created with the hero and never null; a hero with several statuses
		/// carries one HeroStatus per entry, each with its own recoveryTime.
		/// </summary>
		private readonly System.Collections.Generic.List<HeroStatus> _statusList = new System.Collections.Generic.List<HeroStatus>();
		[ProtoMember(4, Name=@"statusList", DataFormat = DataFormat.Default)]
		public System.Collections.Generic.List<HeroStatus> statusList
		{
			get { return _statusList; }
		}
		
		private int _cId = default(int);
		[ProtoMember(5, IsRequired = false, Name=@"cId", DataFormat = DataFormat.TwosComplement)]
		[System.ComponentModel.DefaultValue(default(int))]
		public int cId
		{
			get { return _cId; }
			set { _cId = value; }
		}
		/// <summary>
		/// The skill numbers sit on tags 6, 7 and 9, with fristSkillCId after protected, so wire
		/// order is not first, second, wake; keep each tag number unchanged when reordering
		/// properties.
		/// </summary>
		private int _secondSkillCId = default(int);
		[ProtoMember(6, IsRequired = false, Name=@"secondSkillCId", DataFormat = DataFormat.TwosComplement)]
		[System.ComponentModel.DefaultValue(default(int))]
		public int secondSkillCId
		{
			get { return _secondSkillCId; }
			set { _secondSkillCId = value; }
		}
		private int _wakeSkillCId = default(int);
		[ProtoMember(7, IsRequired = false, Name=@"wakeSkillCId", DataFormat = DataFormat.TwosComplement)]
		[System.ComponentModel.DefaultValue(default(int))]
		public int wakeSkillCId
		{
			get { return _wakeSkillCId; }
			set { _wakeSkillCId = value; }
		}
		/// <summary>
		/// The @ prefix is needed because protected is a C# keyword; the wire name stays protected
		/// through the Name argument.
		/// </summary>
		private bool _protected = default(bool);
		[ProtoMember(8, IsRequired = false, Name=@"protected", DataFormat = DataFormat.Default)]
		[System.ComponentModel.DefaultValue(default(bool))]
		public bool @protected
		{
			get { return _protected; }
			set { _protected = value; }
		}
		private int _fristSkillCId = default(int);
		[ProtoMember(9, IsRequired = false, Name=@"fristSkillCId", DataFormat = DataFormat.TwosComplement)]
		[System.ComponentModel.DefaultValue(default(int))]
		public int fristSkillCId
		{
			get { return _fristSkillCId; }
			set { _fristSkillCId = value; }
		}
		private int _advancedCount = default(int);
		[ProtoMember(10, IsRequired = false, Name=@"advancedCount", DataFormat = DataFormat.TwosComplement)]
		[System.ComponentModel.DefaultValue(default(int))]
		public int advancedCount
		{
			get { return _advancedCount; }
			set { _advancedCount = value; }
		}
		/// <summary>
		/// exp, power and advancedCount are plain ints stored as sent, with no range check; a
		/// negative one encodes in ten bytes.
		/// </summary>
		private int _exp = default(int);
		[ProtoMember(11, IsRequired = false, Name=@"exp", DataFormat = DataFormat.TwosComplement)]
		[System.ComponentModel.DefaultValue(default(int))]
		public int exp
		{
			get { return _exp; }
			set { _exp = value; }
		}
		private int _power = default(int);
		[ProtoMember(12, IsRequired = false, Name=@"power", DataFormat = DataFormat.TwosComplement)]
		[System.ComponentModel.DefaultValue(default(int))]
		public int power
		{
			get { return _power; }
			set { _power = value; }
		}
		/// <summary>
		/// Stored separately from wakeSkillCId, so a hero can have a wake skill number with this
		/// flag false, or the reverse; the class does not reconcile them.
		/// </summary>
		private bool _canUseWakeSkill = default(bool);
		[ProtoMember(13, IsRequired = false, Name=@"canUseWakeSkill", DataFormat = DataFormat.Default)]
		[System.ComponentModel.DefaultValue(default(bool))]
		public bool canUseWakeSkill
		{
			get { return _canUseWakeSkill; }
			set { _canUseWakeSkill = value; }
		}
		/// <summary>
		/// Defaults to zero, so a hero at position 0 writes no tag 14, and one with no position
		/// reads back as 0; the two cases look the same.
		/// </summary>
		private int _position = default(int);
		[ProtoMember(14, IsRequired = false, Name=@"position", DataFormat = DataFormat.TwosComplement)]
		[System.ComponentModel.DefaultValue(default(int))]
		public int position
		{
			get { return _position; }
			set { _position = value; }
		}
		/// <summary>
		/// Holds any fields read with tags this class doesn't declare, so they are written back out
		/// on re-serialization; it is created only when requested with createIfMissing true.
		/// </summary>
		private IExtension extensionObject;
		IExtension IExtensible.GetExtensionObject(bool createIfMissing)
		{ return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
	}
}
