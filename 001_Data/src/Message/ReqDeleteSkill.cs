/*
 * Protobuf-net request that carries one skill id, numbered 101253.
 */
using System;
using ProtoBuf;

namespace Message
{
	[ProtoContract(Name=@"ReqDeleteSkill")]
	[Serializable]
	public class ReqDeleteSkill : IExtensible
	{
		public ReqDeleteSkill() {}
		
		/// <summary>
		/// Marked required with no DefaultValue attribute, so skillId is serialized on every write,
		/// including when it is 0.
		/// </summary>
		private int _skillId;
		[ProtoMember(1, IsRequired = true, Name=@"skillId", DataFormat = DataFormat.TwosComplement)]
		public int skillId
		{
			get { return _skillId; }
			set { _skillId = value; }
		}
		private IExtension extensionObject;
		IExtension IExtensible.GetExtensionObject(bool createIfMissing)
		{ return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
		
		[ProtoContract(Name=@"MsgID")]
		public enum MsgID
		{
			
			[ProtoEnum(Name=@"eMsgID", Value=101253)]
			eMsgID = 101253
		}
	}
}
