/*
 * Protobuf-net request that lists hero ids together with a required EnumPayType, numbered 101252.
 */
using System;
using ProtoBuf;

namespace Message
{
	[ProtoContract(Name=@"ReqBreakHeroForExp")]
	[Serializable]
	public class ReqBreakHeroForExp : IExtensible
	{
		public ReqBreakHeroForExp() {}
		
		/// <summary>
		/// The list is readonly and has no setter, so callers add ids to it, and deserialization
		/// appends into this same instance. The list is not marked packed, so each id is written as
		/// its own field-1 entry.
		/// </summary>
		private readonly System.Collections.Generic.List<long> _heroIdList = new System.Collections.Generic.List<long>();
		[ProtoMember(1, Name=@"heroIdList", DataFormat = DataFormat.TwosComplement)]
		public System.Collections.Generic.List<long> heroIdList
		{
			get { return _heroIdList; }
		}
		
		/// <summary>
		/// Marked required, so the type is written even when it holds the enum's zero value.
		/// </summary>
		private EnumPayType _type;
		[ProtoMember(2, IsRequired = true, Name=@"type", DataFormat = DataFormat.TwosComplement)]
		public EnumPayType type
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
			
			[ProtoEnum(Name=@"eMsgID", Value=101252)]
			eMsgID = 101252
		}
	}
}
