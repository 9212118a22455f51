/*
 * Protobuf-net message for one parameter of a brief line: two flags, a text string and an int
 * type.
 */
using System;
using ProtoBuf;

namespace Message
{
	[ProtoContract(Name=@"BriefTextParam")]
	[Serializable]
	public class BriefTextParam : IExtensible
	{
		public BriefTextParam() {}
		
		/// <summary>
		/// The bool fields default to false and are written only when true.
		/// </summary>
		private bool _isAttack = default(bool);
		[ProtoMember(1, IsRequired = false, Name=@"isAttack", DataFormat = DataFormat.Default)]
		[System.ComponentModel.DefaultValue(default(bool))]
		public bool isAttack
		{
			get { return _isAttack; }
			set { _isAttack = value; }
		}
		private bool _isTextId = default(bool);
		[ProtoMember(2, IsRequired = false, Name=@"isTextId", DataFormat = DataFormat.Default)]
		[System.ComponentModel.DefaultValue(default(bool))]
		public bool isTextId
		{
			get { return _isTextId; }
			set { _isTextId = value; }
		}
		/// <summary>
		/// text starts as the empty string, and an empty value is not written, so an absent text
		/// reads as empty rather than null.
		/// </summary>
		private string _text = "";
		[ProtoMember(3, IsRequired = false, Name=@"text", DataFormat = DataFormat.Default)]
		[System.ComponentModel.DefaultValue("")]
		public string text
		{
			get { return _text; }
			set { _text = value; }
		}
		private int _type = default(int);
		[ProtoMember(4, IsRequired = false, Name=@"type", DataFormat = DataFormat.TwosComplement)]
		[System.ComponentModel.DefaultValue(default(int))]
		public int type
		{
			get { return _type; }
			set { _type = value; }
		}
		private IExtension extensionObject;
		IExtension IExtensible.GetExtensionObject(bool createIfMissing)
		{ return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
	}
}
