/*
 * Sends a ServerWordData payload with a NoticeType, and carries the nested MsgID constant 800121.
 */
using System;
using ProtoBuf;

namespace Message
{
	[ProtoContract(Name=@"GeneralNotice")]
	[Serializable]
	public class GeneralNotice : IExtensible
	{
		public GeneralNotice() {}
		
		/// <summary>
		/// Null by default and left out when null, so a notice may arrive with no word at all.
		/// </summary>
		private ServerWordData _word = null;
		[ProtoMember(1, IsRequired = false, Name=@"word", DataFormat = DataFormat.Default)]
		[System.ComponentModel.DefaultValue(null)]
		public ServerWordData word
		{
			get { return _word; }
			set { _word = value; }
		}
		/// <summary>
		/// Defaults to Marquee, and the DefaultValue attribute names the same member, so Marquee is
		/// left off the wire and restored on read.
		/// </summary>
		private NoticeType _type = NoticeType.Marquee;
		[ProtoMember(2, IsRequired = false, Name=@"type", DataFormat = DataFormat.TwosComplement)]
		[System.ComponentModel.DefaultValue(NoticeType.Marquee)]
		public NoticeType type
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
			
			[ProtoEnum(Name=@"eMsgID", Value=800121)]
			eMsgID = 800121
		}
	}
}
