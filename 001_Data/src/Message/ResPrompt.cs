/*
 * Reply contract with three optional scalar fields, count, content and type, plus extension
 * storage and a MsgID constant; each field is left off the wire when it equals its default.
 */
using System;
using ProtoBuf;

namespace Message
{
	[ProtoContract(Name=@"ResPrompt")]
	[Serializable]
	public class ResPrompt : IExtensible
	{
		public ResPrompt() {}
		
		private int _count = default(int);
		[ProtoMember(1, IsRequired = false, Name=@"count", DataFormat = DataFormat.TwosComplement)]
		[System.ComponentModel.DefaultValue(default(int))]
		public int count
		{
			get { return _count; }
			set { _count = value; }
		}
		private string _content = "";
		/// <summary>
		/// Starts non-null, so a message without tag 2 leaves content at its initial value rather
		/// than null, and setting it back to that value means it is not written.
		/// </summary>
		[ProtoMember(2, IsRequired = false, Name=@"content", DataFormat = DataFormat.Default)]
		[System.ComponentModel.DefaultValue("")]
		public string content
		{
			get { return _content; }
			set { _content = value; }
		}
		private int _type = default(int);
		[ProtoMember(3, IsRequired = false, Name=@"type", DataFormat = DataFormat.TwosComplement)]
		[System.ComponentModel.DefaultValue(default(int))]
		public int type
		{
			get { return _type; }
			set { _type = value; }
		}
		private IExtension extensionObject;
		IExtension IExtensible.GetExtensionObject(bool createIfMissing)
		{ return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
		
		[ProtoContract(Name=@"MsgID")]
		public enum MsgID
		{
			
			[ProtoEnum(Name=@"eMsgID", Value=101138)]
			eMsgID = 101138
		}
	}
}
