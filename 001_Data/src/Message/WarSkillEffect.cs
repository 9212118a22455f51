/*
 * One effect in a battle process. It nests further effects of the same type in three repeated
 * fields (effects, buffs and skills), so effects form a tree. Ints on tags 1 to 3 and 7 to 10
 * carry type, source, id, result, targetHeroId, fromHeroId and fromSkillId; each defaults to 0 and
 * is omitted at 0. WarProcessAction and WarProcessStep hold lists of these as roots.
 */
using System;
using ProtoBuf;

namespace Message
{
	[ProtoContract(Name=@"WarSkillEffect")]
	[Serializable]
	public class WarSkillEffect : IExtensible
	{
		public WarSkillEffect() {}
		
		private int _type = default(int);
		[ProtoMember(1, IsRequired = false, Name=@"type", DataFormat = DataFormat.TwosComplement)]
		[System.ComponentModel.DefaultValue(default(int))]
		public int type
		{
			get { return _type; }
			set { _type = value; }
		}
		private int _source = default(int);
		[ProtoMember(2, IsRequired = false, Name=@"source", DataFormat = DataFormat.TwosComplement)]
		[System.ComponentModel.DefaultValue(default(int))]
		public int source
		{
			get { return _source; }
			set { _source = value; }
		}
		private int _id = default(int);
		[ProtoMember(3, IsRequired = false, Name=@"id", DataFormat = DataFormat.TwosComplement)]
		[System.ComponentModel.DefaultValue(default(int))]
		public int id
		{
			get { return _id; }
			set { _id = value; }
		}
		/// <summary>
		/// protobuf-net writes nested messages inline, so an effect must not reach itself through
		/// effects, buffs or skills. Encoding walks the whole tree depth-first, and size grows with
		/// every level.
		/// </summary>
		private readonly System.Collections.Generic.List<WarSkillEffect> _effects = new System.Collections.Generic.List<WarSkillEffect>();
		[ProtoMember(4, Name=@"effects", DataFormat = DataFormat.Default)]
		public System.Collections.Generic.List<WarSkillEffect> effects
		{
			get { return _effects; }
		}
		
		/// <summary>
		/// Like effects, buffs and skills are read-only lists that decoding appends to, so clear
		/// them before reusing an instance.
		/// </summary>
		private readonly System.Collections.Generic.List<WarSkillEffect> _buffs = new System.Collections.Generic.List<WarSkillEffect>();
		[ProtoMember(5, Name=@"buffs", DataFormat = DataFormat.Default)]
		public System.Collections.Generic.List<WarSkillEffect> buffs
		{
			get { return _buffs; }
		}
		
		private readonly System.Collections.Generic.List<WarSkillEffect> _skills = new System.Collections.Generic.List<WarSkillEffect>();
		[ProtoMember(6, Name=@"skills", DataFormat = DataFormat.Default)]
		public System.Collections.Generic.List<WarSkillEffect> skills
		{
			get { return _skills; }
		}
		
		/// <summary>
		/// targetHeroId sits on tag 7, after the three lists on tags 4 to 6; tag numbers, not
		/// declaration order, set the wire layout.
		/// </summary>
		private int _targetHeroId = default(int);
		[ProtoMember(7, IsRequired = false, Name=@"targetHeroId", DataFormat = DataFormat.TwosComplement)]
		[System.ComponentModel.DefaultValue(default(int))]
		public int targetHeroId
		{
			get { return _targetHeroId; }
			set { _targetHeroId = value; }
		}
		/// <summary>
		/// result is a plain int with no enum, and 0 is both its default and what a missing field
		/// reads as.
		/// </summary>
		private int _result = default(int);
		[ProtoMember(8, IsRequired = false, Name=@"result", DataFormat = DataFormat.TwosComplement)]
		[System.ComponentModel.DefaultValue(default(int))]
		public int result
		{
			get { return _result; }
			set { _result = value; }
		}
		private int _fromHeroId = default(int);
		[ProtoMember(9, IsRequired = false, Name=@"fromHeroId", DataFormat = DataFormat.TwosComplement)]
		[System.ComponentModel.DefaultValue(default(int))]
		public int fromHeroId
		{
			get { return _fromHeroId; }
			set { _fromHeroId = value; }
		}
		private int _fromSkillId = default(int);
		[ProtoMember(10, IsRequired = false, Name=@"fromSkillId", DataFormat = DataFormat.TwosComplement)]
		[System.ComponentModel.DefaultValue(default(int))]
		public int fromSkillId
		{
			get { return _fromSkillId; }
			set { _fromSkillId = value; }
		}
		private IExtension extensionObject;
		IExtension IExtensible.GetExtensionObject(bool createIfMissing)
		{ return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
	}
}
