using System;
using ProtoBuf;

namespace Message
{
	/// <summary>
	/// A protobuf-net request with message number 101132 that carries a single text content field.
	/// </summary>
	[ProtoContract(Name=@"ReqSendMarquee")]
	[Serializable]
	public class ReqSendMarquee : IExtensible
	{
		public ReqSendMarquee() {}
		
		/// <summary>
		/// Length-prefixed UTF-8. An empty string is treated as the default and left off the wire.
		/// </summary>
		private string _content = "";
		[ProtoMember(1, IsRequired = false, Name=@"content", DataFormat = DataFormat.Default)]
		[System.ComponentModel.DefaultValue("")]
		public string content
		{
			get { return _content; }
			set { _content = value; }
		}
		private IExtension extensionObject;
		IExtension IExtensible.GetExtensionObject(bool createIfMissing)
		{ return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
		
		[ProtoContract(Name=@"MsgID")]
		public enum MsgID
		{
			
			[ProtoEnum(Name=@"eMsgID", Value=101132)]
			eMsgID = 101132
		}
	}
}
