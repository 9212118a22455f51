/*
 * Groups one action's WarSkillEffect entries into three repeated protobuf fields: atks, skills and
 * buffs. WarProcessStep holds a list of these.
 */
using System;
using ProtoBuf;

namespace Message
{
	[ProtoContract(Name=@"WarProcessAction")]
	[Serializable]
	public class WarProcessAction : IExtensible
	{
		public WarProcessAction() {}
		
		/// <summary>
		/// Each list is created once and has no setter, so callers fill it with Add or Clear rather
		/// than replacing it. protobuf-net appends decoded items to the existing list, so decoding
		/// into a reused instance adds to whatever the list already holds.
		/// </summary>
		private readonly System.Collections.Generic.List<WarSkillEffect> _atks = new System.Collections.Generic.List<WarSkillEffect>();
		[ProtoMember(1, Name=@"atks", DataFormat = DataFormat.Default)]
		public System.Collections.Generic.List<WarSkillEffect> atks
		{
			get { return _atks; }
		}
		
		private readonly System.Collections.Generic.List<WarSkillEffect> _skills = new System.Collections.Generic.List<WarSkillEffect>();
		[ProtoMember(2, Name=@"skills", DataFormat = DataFormat.Default)]
		public System.Collections.Generic.List<WarSkillEffect> skills
		{
			get { return _skills; }
		}
		
		private readonly System.Collections.Generic.List<WarSkillEffect> _buffs = new System.Collections.Generic.List<WarSkillEffect>();
		[ProtoMember(3, Name=@"buffs", DataFormat = DataFormat.Default)]
		public System.Collections.Generic.List<WarSkillEffect> buffs
		{
			get { return _buffs; }
		}
		
		private IExtension extensionObject;
		IExtension IExtensible.GetExtensionObject(bool createIfMissing)
		{ return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
	}
}
