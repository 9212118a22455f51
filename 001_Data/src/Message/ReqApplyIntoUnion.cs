/*
 * Protobuf-net request that carries a union id and a name, numbered 101142. The id travels as a
 * plain varint and the name as a length-prefixed UTF-8 string.
 */
using System;
using ProtoBuf;

namespace Message
{
	[ProtoContract(Name=@"ReqApplyIntoUnion")]
	[Serializable]
	public class ReqApplyIntoUnion : IExtensible
	{
		public ReqApplyIntoUnion() {}
		
		private long _unionId = default(long);
		[ProtoMember(1, IsRequired = false, Name=@"unionId", DataFormat = DataFormat.TwosComplement)]
		[System.ComponentModel.DefaultValue(default(long))]
		public long unionId
		{
			get { return _unionId; }
			set { _unionId = value; }
		}
		/// <summary>
		/// Starts as an empty string rather than null. An empty name matches the default, so field
		/// 2 is not written at all.
		/// </summary>
		private string _name = "";
		[ProtoMember(2, IsRequired = false, Name=@"name", DataFormat = DataFormat.Default)]
		[System.ComponentModel.DefaultValue("")]
		public string name
		{
			get { return _name; }
			set { _name = value; }
		}
		private IExtension extensionObject;
		IExtension IExtensible.GetExtensionObject(bool createIfMissing)
		{ return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
		
		[ProtoContract(Name=@"MsgID")]
		public enum MsgID
		{
			
			[ProtoEnum(Name=@"eMsgID", Value=101142)]
			eMsgID = 101142
		}
	}
}
