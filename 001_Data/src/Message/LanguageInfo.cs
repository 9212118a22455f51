/*
 * Carries a language id with an ordered list of string parameters as a protobuf-net message. The
 * list is written as repeated tag-1 entries in list order.
 */
using System;
using ProtoBuf;

namespace Message
{
	[ProtoContract(Name=@"LanguageInfo")]
	[Serializable]
	public class LanguageInfo : IExtensible
	{
		public LanguageInfo() {}
		
		/// <summary>
		/// The list is read-only with no setter, so deserializing adds into this instance's list
		/// instead of replacing it. An empty list writes no bytes.
		/// </summary>
		private readonly System.Collections.Generic.List<string> _para = new System.Collections.Generic.List<string>();
		[ProtoMember(1, Name=@"para", DataFormat = DataFormat.Default)]
		public System.Collections.Generic.List<string> para
		{
			get { return _para; }
		}
		
		private int _languageId = default(int);
		[ProtoMember(2, IsRequired = false, Name=@"languageId", DataFormat = DataFormat.TwosComplement)]
		[System.ComponentModel.DefaultValue(default(int))]
		public int languageId
		{
			get { return _languageId; }
			set { _languageId = value; }
		}
		private IExtension extensionObject;
		IExtension IExtensible.GetExtensionObject(bool createIfMissing)
		{ return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
	}
}
