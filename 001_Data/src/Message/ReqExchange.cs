/*
 * Protobuf-net request that pairs an EnumResourceType with a list of ExchangeData entries,
 * numbered 101152.
 */
using System;
using ProtoBuf;

namespace Message
{
	[ProtoContract(Name=@"ReqExchange")]
	[Serializable]
	public class ReqExchange : IExtensible
	{
		public ReqExchange() {}
		
		/// <summary>
		/// Steel is the declared default, so a steel request omits field 1, and a reader without
		/// field 1 assumes steel.
		/// </summary>
		private EnumResourceType _type = EnumResourceType.steel;
		[ProtoMember(1, IsRequired = false, Name=@"type", DataFormat = DataFormat.TwosComplement)]
		[System.ComponentModel.DefaultValue(EnumResourceType.steel)]
		public EnumResourceType type
		{
			get { return _type; }
			set { _type = value; }
		}
		/// <summary>
		/// The list is readonly and has no setter, so entries are added in place and
		/// deserialization appends to it. Each ExchangeData is written as its own length-prefixed
		/// field-2 message.
		/// </summary>
		private readonly System.Collections.Generic.List<ExchangeData> _dataList = new System.Collections.Generic.List<ExchangeData>();
		[ProtoMember(2, Name=@"dataList", DataFormat = DataFormat.Default)]
		public System.Collections.Generic.List<ExchangeData> dataList
		{
			get { return _dataList; }
		}
		
		private IExtension extensionObject;
		IExtension IExtensible.GetExtensionObject(bool createIfMissing)
		{ return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
		
		[ProtoContract(Name=@"MsgID")]
		public enum MsgID
		{
			
			[ProtoEnum(Name=@"eMsgID", Value=101152)]
			eMsgID = 101152
		}
	}
}
