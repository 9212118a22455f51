/*
 * Sends a batch of ChatItemData entries with a handling type, paired with the number 101112 by the
 * nested enum.
 */
using System;
using System.Collections.Generic;
using ProtoBuf;

namespace Message
{
	[ProtoContract(Name=@"ChatDataNotice")]
	[Serializable]
	public class ChatDataNotice : IExtensible
	{
		public ChatDataNotice() {}
		
		/// <summary>
		/// Getter-only list: decoded entries are appended to this instance, and an empty list puts
		/// nothing on the wire for tag 1.
		/// </summary>
		private readonly List<ChatItemData> _list = new List<ChatItemData>();
		[ProtoMember(1, Name=@"list", DataFormat = DataFormat.Default)]
		public List<ChatItemData> list
		{
			get { return _list; }
		}
		private DataHandleType _type;
		[ProtoMember(2, IsRequired = true, Name=@"type", DataFormat = DataFormat.TwosComplement)]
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
			
			[ProtoEnum(Name=@"eMsgID", Value=101112)]
			eMsgID = 101112
		}
	}
}
