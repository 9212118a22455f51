using System;
using ProtoBuf;

namespace Message
{
	/// <summary>
	/// A protobuf-net request with message number 101261 that carries a required skill id and a
	/// list of hero ids.
	/// </summary>
	[ProtoContract(Name=@"ReqResearchSkill")]
	[Serializable]
	public class ReqResearchSkill : IExtensible
	{
		public ReqResearchSkill() {}
		
		private int _skillId;
		[ProtoMember(1, IsRequired = true, Name=@"skillId", DataFormat = DataFormat.TwosComplement)]
		public int skillId
		{
			get { return _skillId; }
			set { _skillId = value; }
		}
		/// <summary>
		/// A readonly repeated field that protobuf-net fills by adding items. It is not marked
		/// packed, so each id is written with its own tag 2 and varint, for example three ids give
		/// three tagged entries.
		/// </summary>
		private readonly System.Collections.Generic.List<long> _heroIdList = new System.Collections.Generic.List<long>();
		[ProtoMember(2, Name=@"heroIdList", DataFormat = DataFormat.TwosComplement)]
		public System.Collections.Generic.List<long> heroIdList
		{
			get { return _heroIdList; }
		}
		
		private IExtension extensionObject;
		IExtension IExtensible.GetExtensionObject(bool createIfMissing)
		{ return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
		
		[ProtoContract(Name=@"MsgID")]
		public enum MsgID
		{
			
			[ProtoEnum(Name=@"eMsgID", Value=101261)]
			eMsgID = 101261
		}
	}
}
