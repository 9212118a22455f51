/*
 * Notice contract whose payload is a repeated PropItemInfo list, awardList, at tag 1, with
 * extension storage and a MsgID constant.
 */
using System;
using ProtoBuf;

namespace Message
{
	[ProtoContract(Name=@"RewardNotice")]
	[Serializable]
	public class RewardNotice : IExtensible
	{
		public RewardNotice() {}
		
		private readonly System.Collections.Generic.List<PropItemInfo> _awardList = new System.Collections.Generic.List<PropItemInfo>();
		/// <summary>
		/// Read-only list filled in place during decoding; an empty award list is not written at
		/// all.
		/// </summary>
		[ProtoMember(1, Name=@"awardList", DataFormat = DataFormat.Default)]
		public System.Collections.Generic.List<PropItemInfo> awardList
		{
			get { return _awardList; }
		}
		
		private IExtension extensionObject;
		IExtension IExtensible.GetExtensionObject(bool createIfMissing)
		{ return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
		
		[ProtoContract(Name=@"MsgID")]
		public enum MsgID
		{
			
			[ProtoEnum(Name=@"eMsgID", Value=800134)]
			eMsgID = 800134
		}
	}
}
