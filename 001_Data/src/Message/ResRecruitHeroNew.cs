/*
 * Reply contract whose only payload is a repeated list of 64-bit hero ids at tag 1, plus extension
 * storage and a MsgID constant.
 */
using System;
using ProtoBuf;

namespace Message
{
	[ProtoContract(Name=@"ResRecruitHeroNew")]
	[Serializable]
	public class ResRecruitHeroNew : IExtensible
	{
		public ResRecruitHeroNew() {}
		
		private readonly System.Collections.Generic.List<long> _heroIdList = new System.Collections.Generic.List<long>();
		/// <summary>
		/// Not marked packed, so each id is written as its own tagged varint; an empty list writes
		/// nothing.
		/// </summary>
		[ProtoMember(1, Name=@"heroIdList", DataFormat = DataFormat.TwosComplement)]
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
			
			[ProtoEnum(Name=@"eMsgID", Value=101131)]
			eMsgID = 101131
		}
	}
}
