/*
 * Notice contract that pairs a DataHandleType value with a repeated list of SkillInfo entries,
 * plus extension storage and a MsgID constant.
 */
using System;
using ProtoBuf;

namespace Message
{
	[ProtoContract(Name=@"SkillNotice")]
	[Serializable]
	public class SkillNotice : IExtensible
	{
		public SkillNotice() {}
		
		/// <summary>
		/// The field starts at DataHandleType.add and the same value is the DefaultValue, so add is
		/// never written, and a reader that finds no tag 1 keeps add.
		/// </summary>
		private DataHandleType _type = DataHandleType.add;
		[ProtoMember(1, IsRequired = false, Name=@"type", DataFormat = DataFormat.TwosComplement)]
		[System.ComponentModel.DefaultValue(DataHandleType.add)]
		public DataHandleType type
		{
			get { return _type; }
			set { _type = value; }
		}
		private readonly System.Collections.Generic.List<SkillInfo> _skill = new System.Collections.Generic.List<SkillInfo>();
		[ProtoMember(2, Name=@"skill", DataFormat = DataFormat.Default)]
		public System.Collections.Generic.List<SkillInfo> skill
		{
			get { return _skill; }
		}
		
		private IExtension extensionObject;
		IExtension IExtensible.GetExtensionObject(bool createIfMissing)
		{ return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
		
		[ProtoContract(Name=@"MsgID")]
		public enum MsgID
		{
			
			[ProtoEnum(Name=@"eMsgID", Value=800135)]
			eMsgID = 800135
		}
	}
}
