/*
 * Holds a voice payload, with raw bytes in content and an integer secNum, both required. It has no
 * message number and is nested in ChatItemData and ReqSendChatData.
 */
using System;
using ProtoBuf;

namespace Message
{
	[ProtoContract(Name=@"ServerVoiceData")]
	[Serializable]
	public class ServerVoiceData : IExtensible
	{
		public ServerVoiceData() {}
		
		/// <summary>
		/// content is written as a varint length followed by the bytes, so a 300-byte clip adds a
		/// two-byte length.
		/// </summary>
		private byte[] _content;
		[ProtoMember(1, IsRequired = true, Name=@"content", DataFormat = DataFormat.Default)]
		public byte[] content
		{
			get { return _content; }
			set { _content = value; }
		}
		private int _secNum;
		[ProtoMember(2, IsRequired = true, Name=@"secNum", DataFormat = DataFormat.TwosComplement)]
		public int secNum
		{
			get { return _secNum; }
			set { _secNum = value; }
		}
		private IExtension extensionObject;
		IExtension IExtensible.GetExtensionObject(bool createIfMissing)
		{ return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
		
	}
}
