/*
 * Pairs an integer type with a string parameter as a two-field protobuf-net message. Both fields
 * are omitted on the wire at their defaults of 0 and the empty string.
 */
using System;
using ProtoBuf;

namespace Message
{
	[ProtoContract(Name=@"LanguageParmDate")]
	[Serializable]
	public class LanguageParmDate : IExtensible
	{
		public LanguageParmDate() {}
		
		private int _type = default(int);
		/// <summary>
		/// TwosComplement writes the int as a plain varint, so a type of 1 takes one byte and a
		/// type of -1 takes ten bytes.
		/// </summary>
		[ProtoMember(1, IsRequired = false, Name=@"type", DataFormat = DataFormat.TwosComplement)]
		[System.ComponentModel.DefaultValue(default(int))]
		public int type
		{
			get { return _type; }
			set { _type = value; }
		}
		private string _parm = "";
		[ProtoMember(2, IsRequired = false, Name=@"parm", DataFormat = DataFormat.Default)]
		[System.ComponentModel.DefaultValue("")]
		public string parm
		{
			get { return _parm; }
			set { _parm = value; }
		}
		private IExtension extensionObject;
		IExtension IExtensible.GetExtensionObject(bool createIfMissing)
		{ return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
	}
}
