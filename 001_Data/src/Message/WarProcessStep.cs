/*
 * One numbered step of a battle process. After the int step, fields 2 to 4 hold preAtk effects, a
 * list of WarProcessAction entries, and buffEffects. Nesting runs from step to action to
 * WarSkillEffect lists, and effects can nest further inside themselves. Every list is a read-only
 * reference that decoding appends to.
 */
using System;
using ProtoBuf;

namespace Message
{
	[ProtoContract(Name=@"WarProcessStep")]
	[Serializable]
	public class WarProcessStep : IExtensible
	{
		public WarProcessStep() {}
		
		/// <summary>
		/// step defaults to 0, so a step numbered 0 writes no field 1 at all.
		/// </summary>
		private int _step = default(int);
		[ProtoMember(1, IsRequired = false, Name=@"step", DataFormat = DataFormat.TwosComplement)]
		[System.ComponentModel.DefaultValue(default(int))]
		public int step
		{
			get { return _step; }
			set { _step = value; }
		}
		private readonly System.Collections.Generic.List<WarSkillEffect> _preAtk = new System.Collections.Generic.List<WarSkillEffect>();
		[ProtoMember(2, Name=@"preAtk", DataFormat = DataFormat.Default)]
		public System.Collections.Generic.List<WarSkillEffect> preAtk
		{
			get { return _preAtk; }
		}
		
		private readonly System.Collections.Generic.List<WarProcessAction> _actions = new System.Collections.Generic.List<WarProcessAction>();
		[ProtoMember(3, Name=@"actions", DataFormat = DataFormat.Default)]
		public System.Collections.Generic.List<WarProcessAction> actions
		{
			get { return _actions; }
		}
		
		private readonly System.Collections.Generic.List<WarSkillEffect> _buffEffects = new System.Collections.Generic.List<WarSkillEffect>();
		[ProtoMember(4, Name=@"buffEffects", DataFormat = DataFormat.Default)]
		public System.Collections.Generic.List<WarSkillEffect> buffEffects
		{
			get { return _buffEffects; }
		}
		
		private IExtension extensionObject;
		IExtension IExtensible.GetExtensionObject(bool createIfMissing)
		{ return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
	}
}
