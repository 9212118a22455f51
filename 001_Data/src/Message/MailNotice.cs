/*
 * Wraps a list of MailInfo records together with a DataHandleType value as one protobuf-net
 * notice.
 */
using System;
using ProtoBuf;

namespace Message
{
	[ProtoContract(Name=@"MailNotice")]
	[Serializable]
	public class MailNotice : IExtensible
	{
		public MailNotice() {}
		
		private DataHandleType _type = DataHandleType.add;
		[ProtoMember(1, IsRequired = false, Name=@"type", DataFormat = DataFormat.TwosComplement)]
		[System.ComponentModel.DefaultValue(DataHandleType.add)]
		public DataHandleType type
		{
			get { return _type; }
			set { _type = value; }
		}
		private readonly System.Collections.Generic.List<MailInfo> _mailInfoList = new System.Collections.Generic.List<MailInfo>();
		[ProtoMember(2, Name=@"mailInfoList", DataFormat = DataFormat.Default)]
		public System.Collections.Generic.List<MailInfo> mailInfoList
		{
			get { return _mailInfoList; }
		}
		
		private IExtension extensionObject;
		IExtension IExtensible.GetExtensionObject(bool createIfMissing)
		{ return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
		
		/// <summary>
		/// MsgID nests a one-member enum in the class, giving this notice its own eMsgID constant.
		/// Other notice classes declare their own MsgID with a different value, so the name eMsgID
		/// alone does not identify the message.
		/// </summary>
		[ProtoContract(Name=@"MsgID")]
		public enum MsgID
		{
			
			[ProtoEnum(Name=@"eMsgID", Value=105002)]
			eMsgID = 105002
		}
	}
}
