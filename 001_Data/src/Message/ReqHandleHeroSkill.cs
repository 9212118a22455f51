/*
 * Protobuf-net request that names a hero, a skill position and a DataHandleType, numbered 101254.
 * All three fields are required, so each is written even at zero.
 */
using System;
using ProtoBuf;

namespace Message
{
	[ProtoContract(Name=@"ReqHandleHeroSkill")]
	[Serializable]
	public class ReqHandleHeroSkill : IExtensible
	{
		public ReqHandleHeroSkill() {}
		
		private long _heroId;
		[ProtoMember(1, IsRequired = true, Name=@"heroId", DataFormat = DataFormat.TwosComplement)]
		public long heroId
		{
			get { return _heroId; }
			set { _heroId = value; }
		}
		/// <summary>
		/// A plain int with no range check in this class; any value, including a negative one, is
		/// serialized as given.
		/// </summary>
		private int _skillPos;
		[ProtoMember(2, IsRequired = true, Name=@"skillPos", DataFormat = DataFormat.TwosComplement)]
		public int skillPos
		{
			get { return _skillPos; }
			set { _skillPos = value; }
		}
		/// <summary>
		/// The enum is written as its underlying integer and, being required, appears in the bytes
		/// even when it is the enum's zero member.
		/// </summary>
		private DataHandleType _type;
		[ProtoMember(3, IsRequired = true, Name=@"type", DataFormat = DataFormat.TwosComplement)]
		public DataHandleType type
		{
			get { return _type; }
			set { _type = value; }
		}
		private IExtension extensionObject;
		IExtension IExtensible.GetExtensionObject(bool createIfMissing)
		{ return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
		
		[ProtoContract(Name=@"MsgID")]
		public enum MsgID
		{
			
			[ProtoEnum(Name=@"eMsgID", Value=101254)]
			eMsgID = 101254
		}
	}
}
