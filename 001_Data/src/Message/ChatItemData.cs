/*
 * Holds one chat entry: the time, channel and content type, the sender's id, name, starId, union
 * name and job type, then optional report, text or voice data. It has no message number and is the
 * element type of ChatDataNotice's list. Fields 1 to 8 are required and always written; fields 9
 * to 11 are optional and left out while they hold their defaults.
 */
using System;
using ProtoBuf;

namespace Message
{
	[ProtoContract(Name=@"ChatItemData")]
	[Serializable]
	public class ChatItemData : IExtensible
	{
		public ChatItemData() {}
		
		/// <summary>
		/// The long is written as a plain varint under TwosComplement, so negative values take ten
		/// bytes while small positive ones take one or two.
		/// </summary>
		private long _time;
		[ProtoMember(1, IsRequired = true, Name=@"time", DataFormat = DataFormat.TwosComplement)]
		public long time
		{
			get { return _time; }
			set { _time = value; }
		}
		private ChannelType _channelType;
		[ProtoMember(2, IsRequired = true, Name=@"channelType", DataFormat = DataFormat.TwosComplement)]
		public ChannelType channelType
		{
			get { return _channelType; }
			set { _channelType = value; }
		}
		/// <summary>
		/// Enum fields are written as the varint of their underlying integer, the same way as the
		/// int and long fields.
		/// </summary>
		private ChatContetnType _type;
		[ProtoMember(3, IsRequired = true, Name=@"type", DataFormat = DataFormat.TwosComplement)]
		public ChatContetnType type
		{
			get { return _type; }
			set { _type = value; }
		}
		private long _userId;
		[ProtoMember(4, IsRequired = true, Name=@"userId", DataFormat = DataFormat.TwosComplement)]
		public long userId
		{
			get { return _userId; }
			set { _userId = value; }
		}
		private string _userName;
		[ProtoMember(5, IsRequired = true, Name=@"userName", DataFormat = DataFormat.Default)]
		public string userName
		{
			get { return _userName; }
			set { _userName = value; }
		}
		private int _starId;
		[ProtoMember(6, IsRequired = true, Name=@"starId", DataFormat = DataFormat.TwosComplement)]
		public int starId
		{
			get { return _starId; }
			set { _starId = value; }
		}
		private string _unionName;
		[ProtoMember(7, IsRequired = true, Name=@"unionName", DataFormat = DataFormat.Default)]
		public string unionName
		{
			get { return _unionName; }
			set { _unionName = value; }
		}
		private UnionJobType _jobType;
		[ProtoMember(8, IsRequired = true, Name=@"jobType", DataFormat = DataFormat.TwosComplement)]
		public UnionJobType jobType
		{
			get { return _jobType; }
			set { _jobType = value; }
		}
		/// <summary>
		/// The empty-string initializer matches DefaultValue(""), so an untouched reportIdstr is
		/// skipped on serialization and reads back as empty, not null.
		/// </summary>
		private string _reportIdstr = string.Empty;
		[global::ProtoBuf.ProtoMember(9, IsRequired = false, Name=@"reportIdstr", DataFormat = global::ProtoBuf.DataFormat.Default)]
		[global::System.ComponentModel.DefaultValue("")]
		public string reportIdstr
		{
			get { return _reportIdstr; }
			set { _reportIdstr = value; }
		}
		/// <summary>
		/// Both payload fields start null and are written only when set, so after decoding, a null
		/// wordDate or voiceData means that tag was absent.
		/// </summary>
		private ServerWordData _wordDate = null;
		[global::ProtoBuf.ProtoMember(10, IsRequired = false, Name=@"wordDate", DataFormat = global::ProtoBuf.DataFormat.Default)]
		[global::System.ComponentModel.DefaultValue(null)]
		public ServerWordData wordDate
		{
			get { return _wordDate; }
			set { _wordDate = value; }
		}
		private ServerVoiceData _voiceData = null;
		[global::ProtoBuf.ProtoMember(11, IsRequired = false, Name=@"voiceData", DataFormat = global::ProtoBuf.DataFormat.Default)]
		[global::System.ComponentModel.DefaultValue(null)]
		public ServerVoiceData voiceData
		{
			get { return _voiceData; }
			set { _voiceData = value; }
		}
		private IExtension extensionObject;
		IExtension IExtensible.GetExtensionObject(bool createIfMissing)
		{ return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
		
	}
}
