/*
 * Contract with a string content, an integer languageId and a repeated LanguageParmDate list, plus
 * extension storage; unlike the reply contracts beside it, it declares no MsgID constant.
 */
using System;
using ProtoBuf;

namespace Message
{
	[ProtoContract(Name=@"ServerWordData")]
	[Serializable]
	public class ServerWordData : IExtensible
	{
		public ServerWordData() {}
		
		private string _content = "";
		/// <summary>
		/// Both content and languageId are optional and omitted when they equal their defaults, the
		/// empty string and 0.
		/// </summary>
		[ProtoMember(1, IsRequired = false, Name=@"content", DataFormat = DataFormat.Default)]
		[System.ComponentModel.DefaultValue("")]
		public string content
		{
			get { return _content; }
			set { _content = value; }
		}
		private int _languageId = default(int);
		[ProtoMember(2, IsRequired = false, Name=@"languageId", DataFormat = DataFormat.TwosComplement)]
		[System.ComponentModel.DefaultValue(default(int))]
		public int languageId
		{
			get { return _languageId; }
			set { _languageId = value; }
		}
		private readonly System.Collections.Generic.List<LanguageParmDate> _parms = new System.Collections.Generic.List<LanguageParmDate>();
		/// <summary>
		/// No setter; decoding appends parms to this list in arrival order.
		/// </summary>
		[ProtoMember(3, Name=@"parms", DataFormat = DataFormat.Default)]
		public System.Collections.Generic.List<LanguageParmDate> parms
		{
			get { return _parms; }
		}
		
		private IExtension extensionObject;
		IExtension IExtensible.GetExtensionObject(bool createIfMissing)
		{ return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
	}
}
