/*
 * Outgoing chat request: channel and content type are required, while text, voice and report
 * fields are optional and skipped when left null or empty. Its optional fields use the same types
 * as ChatItemData's, under different tag numbers, and the nested enum pairs it with 101111.
 */
using System;
using ProtoBuf;

namespace Message
{
	[ProtoContract(Name=@"ReqSendChatData")]
	[Serializable]
	public class ReqSendChatData : IExtensible
	{
		public ReqSendChatData() {}
		
		/// <summary>
		/// Tags start at 2 here; the tag numbers are what the wire carries, so they must match the
		/// peer's schema and cannot be renumbered without breaking decoding.
		/// </summary>
		private ChannelType _channelType;
		[ProtoMember(2, IsRequired = true, Name=@"channelType", DataFormat = DataFormat.TwosComplement)]
		public ChannelType channelType
		{
			get { return _channelType; }
			set { _channelType = value; }
		}
		private ChatContetnType _type;
		[ProtoMember(3, IsRequired = true, Name=@"type", DataFormat = DataFormat.TwosComplement)]
		public ChatContetnType type
		{
			get { return _type; }
			set { _type = value; }
		}
		/// <summary>
		/// Left null, this field is omitted entirely; setting it adds a length-delimited
		/// ServerWordData under tag 4.
		/// </summary>
		private ServerWordData _wordDate = null;
		[global::ProtoBuf.ProtoMember(4, IsRequired = false, Name=@"wordDate", DataFormat = global::ProtoBuf.DataFormat.Default)]
		[global::System.ComponentModel.DefaultValue(null)]
		public ServerWordData wordDate
		{
			get { return _wordDate; }
			set { _wordDate = value; }
		}
		private ServerVoiceData _voiceData = null;
		[global::ProtoBuf.ProtoMember(5, IsRequired = false, Name=@"voiceData", DataFormat = global::ProtoBuf.DataFormat.Default)]
		[global::System.ComponentModel.DefaultValue(null)]
		public ServerVoiceData voiceData
		{
			get { return _voiceData; }
			set { _voiceData = value; }
		}
		/// <summary>
		/// Starts as string.Empty to match DefaultValue(""), so an empty report id is not sent and
		/// decodes back as empty.
		/// </summary>
		private string _reportIdstr = string.Empty;
		[global::ProtoBuf.ProtoMember(6, IsRequired = false, Name=@"reportIdstr", DataFormat = global::ProtoBuf.DataFormat.Default)]
		[global::System.ComponentModel.DefaultValue("")]
		public string reportIdstr
		{
			get { return _reportIdstr; }
			set { _reportIdstr = value; }
		}
		private IExtension extensionObject;
		IExtension IExtensible.GetExtensionObject(bool createIfMissing)
		{ return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
		
	  [ProtoContract(Name=@"MsgID")]
		public enum MsgID
		{
			
			[ProtoEnum(Name=@"eMsgID", Value=101111)]
			eMsgID = 101111
		}
	}
}
