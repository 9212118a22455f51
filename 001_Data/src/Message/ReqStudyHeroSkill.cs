/*
 * Carries heroId, skillPos and skillId as required protobuf-net fields 1 to 3, under message id
 * 101255.
 */
using System;
using ProtoBuf;

namespace Message
{
	[ProtoContract(Name=@"ReqStudyHeroSkill")]
	[Serializable]
	public class ReqStudyHeroSkill : IExtensible
	{
		public ReqStudyHeroSkill() {}
		
		private long _heroId;
		/// <summary>
		/// Required members are written even when zero, unlike optional members that carry a
		/// DefaultValue. The long is encoded as a plain varint, so a negative heroId takes ten
		/// bytes.
		/// </summary>
		[ProtoMember(1, IsRequired = true, Name=@"heroId", DataFormat = DataFormat.TwosComplement)]
		public long heroId
		{
			get { return _heroId; }
			set { _heroId = value; }
		}
		private int _skillPos;
		[ProtoMember(2, IsRequired = true, Name=@"skillPos", DataFormat = DataFormat.TwosComplement)]
		public int skillPos
		{
			get { return _skillPos; }
			set { _skillPos = value; }
		}
		private int _skillId;
		[ProtoMember(3, IsRequired = true, Name=@"skillId", DataFormat = DataFormat.TwosComplement)]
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
			
			[ProtoEnum(Name=@"eMsgID", Value=101255)]
			eMsgID = 101255
		}
	}
}
