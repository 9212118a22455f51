/*
 * Holds a repeated list of LanguageInfo entries under tag 1, with the nested MsgID constant
 * 800119; the list exists from construction, so an empty notice reads back with an empty list,
 * never null.
 */
using System;
using ProtoBuf;

namespace Message
{
	[ProtoContract(Name=@"CompleteNotice")]
	[Serializable]
	public class CompleteNotice : IExtensible
	{
		public CompleteNotice() {}
		
		private readonly System.Collections.Generic.List<LanguageInfo> _language = new System.Collections.Generic.List<LanguageInfo>();
		[ProtoMember(1, Name=@"language", DataFormat = DataFormat.Default)]
		public System.Collections.Generic.List<LanguageInfo> language
		{
			get { return _language; }
		}
		
		private IExtension extensionObject;
		IExtension IExtensible.GetExtensionObject(bool createIfMissing)
		{ return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
		
		[ProtoContract(Name=@"MsgID")]
		public enum MsgID
		{
			
			[ProtoEnum(Name=@"eMsgID", Value=800119)]
			eMsgID = 800119
		}
	}
}
