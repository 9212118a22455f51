/*
 * Carries one integer languageId under tag 1, plus the nested MsgID constant 800118; zero is the
 * default and is omitted, so it reads back as zero whether or not it was sent.
 */
using System;
using ProtoBuf;

namespace Message
{
	[ProtoContract(Name=@"CommonNotice")]
	[Serializable]
	public class CommonNotice : IExtensible
	{
		public CommonNotice() {}
		
		private int _languageId = default(int);
		[ProtoMember(1, IsRequired = false, Name=@"languageId", DataFormat = DataFormat.TwosComplement)]
		[System.ComponentModel.DefaultValue(default(int))]
		public int languageId
		{
			get { return _languageId; }
			set { _languageId = value; }
		}
		private IExtension extensionObject;
		IExtension IExtensible.GetExtensionObject(bool createIfMissing)
		{ return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
		
		[ProtoContract(Name=@"MsgID")]
		public enum MsgID
		{
			
			[ProtoEnum(Name=@"eMsgID", Value=800118)]
			eMsgID = 800118
		}
	}
}
