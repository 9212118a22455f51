/*
 * Returns two lists of WarSkillEffect (buildingBuff and preSkills), a list of WarProcessStep
 * (process) and an optional BattleBrief, as fields 1 to 4 under message id 101199.
 */
using System;
using ProtoBuf;

namespace Message
{
	[ProtoContract(Name=@"ResFetchWarProcess")]
	[Serializable]
	public class ResFetchWarProcess : IExtensible
	{
		public ResFetchWarProcess() {}
		
		/// <summary>
		/// buildingBuff and preSkills share an element type and are told apart only by tags 1 and
		/// 2. Swapping those tags on one side would swap the two lists' contents on read.
		/// </summary>
		private readonly System.Collections.Generic.List<WarSkillEffect> _buildingBuff = new System.Collections.Generic.List<WarSkillEffect>();
		[ProtoMember(1, Name=@"buildingBuff", DataFormat = DataFormat.Default)]
		public System.Collections.Generic.List<WarSkillEffect> buildingBuff
		{
			get { return _buildingBuff; }
		}
		
		private readonly System.Collections.Generic.List<WarSkillEffect> _preSkills = new System.Collections.Generic.List<WarSkillEffect>();
		[ProtoMember(2, Name=@"preSkills", DataFormat = DataFormat.Default)]
		public System.Collections.Generic.List<WarSkillEffect> preSkills
		{
			get { return _preSkills; }
		}
		
		/// <summary>
		/// Entries of process keep the order in which they were written, because protobuf-net
		/// appends repeated elements in the order it reads them.
		/// </summary>
		private readonly System.Collections.Generic.List<WarProcessStep> _process = new System.Collections.Generic.List<WarProcessStep>();
		[ProtoMember(3, Name=@"process", DataFormat = DataFormat.Default)]
		public System.Collections.Generic.List<WarProcessStep> process
		{
			get { return _process; }
		}
		
		/// <summary>
		/// brief stays null when tag 4 is absent, and a null brief is not written.
		/// </summary>
		private BattleBrief _brief = null;
		[ProtoMember(4, IsRequired = false, Name=@"brief", DataFormat = DataFormat.Default)]
		[System.ComponentModel.DefaultValue(null)]
		public BattleBrief brief
		{
			get { return _brief; }
			set { _brief = value; }
		}
		
		private IExtension extensionObject;
		IExtension IExtensible.GetExtensionObject(bool createIfMissing)
		{ return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
		
		[ProtoContract(Name=@"MsgID")]
		public enum MsgID
		{
			
			[ProtoEnum(Name=@"eMsgID", Value=101199)]
			eMsgID = 101199
		}
	}
}
