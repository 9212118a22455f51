/*
 * Wire message that carries a list of InviteUnionItemInfo and a DataHandleType. A nested MsgID
 * enum holds the value 800143.
 */
using System;
using ProtoBuf;

namespace Message
{
	[ProtoContract(Name=@"UnionInviteMeNotice")]
	[Serializable]
	public class UnionInviteMeNotice : IExtensible
	{
		public UnionInviteMeNotice() {}
		
		/// <summary>
		/// Here the list sits under tag 1 and the type under tag 2, the reverse of TaskNotice.
		/// Readers match fields by tag, so declaration order does not matter.
		/// </summary>
		private readonly System.Collections.Generic.List<InviteUnionItemInfo> _unionList = new System.Collections.Generic.List<InviteUnionItemInfo>();
		[ProtoMember(1, Name=@"unionList", DataFormat = DataFormat.Default)]
		public System.Collections.Generic.List<InviteUnionItemInfo> unionList
		{
			get { return _unionList; }
		}
		
		/// <summary>
		/// DataHandleType.add is both the initial value and the DefaultValue, so add is not
		/// written.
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
			
			[ProtoEnum(Name=@"eMsgID", Value=800143)]
			eMsgID = 800143
		}
	}
}
