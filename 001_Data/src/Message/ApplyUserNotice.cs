/*
 * Protobuf-net notice holding a list of ApplyUserItemInfo entries and a DataHandleType that says
 * how to apply them, with message id 800112.
 */
using System;
using ProtoBuf;

namespace Message
{
	[ProtoContract(Name=@"ApplyUserNotice")]
	[Serializable]
	public class ApplyUserNotice : IExtensible
	{
		public ApplyUserNotice() {}
		
		private readonly System.Collections.Generic.List<ApplyUserItemInfo> _userItemList = new System.Collections.Generic.List<ApplyUserItemInfo>();
		[ProtoMember(1, Name=@"userItemList", DataFormat = DataFormat.Default)]
		public System.Collections.Generic.List<ApplyUserItemInfo> userItemList
		{
			get { return _userItemList; }
		}
		
		/// <summary>
		/// An absent type reads back as add; here the type uses tag 2 after the list, unlike
		/// AcityListNotice, so tags are not shared between messages.
		/// </summary>
		private DataHandleType _type = DataHandleType.add;
		[ProtoMember(2, IsRequired = false, Name=@"type", DataFormat = DataFormat.TwosComplement)]
		[System.ComponentModel.DefaultValue(DataHandleType.add)]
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
			
			[ProtoEnum(Name=@"eMsgID", Value=800112)]
			eMsgID = 800112
		}
	}
}
