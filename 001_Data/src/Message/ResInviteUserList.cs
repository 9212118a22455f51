/*
 * Returns one repeated list of InviteUserItemInfo under tag 1, with message id 101159.
 */
using System;
using ProtoBuf;

namespace Message
{
	[ProtoContract(Name=@"ResInviteUserList")]
	[Serializable]
	public class ResInviteUserList : IExtensible
	{
		public ResInviteUserList() {}
		
		/// <summary>
		/// The list starts empty and is never replaced. With no entries the message body is empty,
		/// and the reader gets an empty list, not null.
		/// </summary>
		private readonly System.Collections.Generic.List<InviteUserItemInfo> _UserItemInfoList = new System.Collections.Generic.List<InviteUserItemInfo>();
		[ProtoMember(1, Name=@"UserItemInfoList", DataFormat = DataFormat.Default)]
		public System.Collections.Generic.List<InviteUserItemInfo> UserItemInfoList
		{
			get { return _UserItemInfoList; }
		}
		
		private IExtension extensionObject;
		IExtension IExtensible.GetExtensionObject(bool createIfMissing)
		{ return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
		
		[ProtoContract(Name=@"MsgID")]
		public enum MsgID
		{
			
			[ProtoEnum(Name=@"eMsgID", Value=101159)]
			eMsgID = 101159
		}
	}
}
