/*
 * Wraps a required integer type and a repeated list of ExchangeData as a protobuf-net message,
 * with id 101259 in its MsgID enum.
 */
using System;
using ProtoBuf;

namespace Message
{
	[ProtoContract(Name=@"ReqShuhui")]
	[Serializable]
	public class ReqShuhui : IExtensible
	{
		public ReqShuhui() {}
		
		private int _type;
		/// <summary>
		/// The field is required, so type is written even when it is zero.
		/// </summary>
		[ProtoMember(1, IsRequired = true, Name=@"type", DataFormat = DataFormat.TwosComplement)]
		public int type
		{
			get { return _type; }
			set { _type = value; }
		}
		/// <summary>
		/// The list is read-only and starts empty, so callers add items rather than replace it.
		/// Deserialization appends each entry, and an empty list writes nothing.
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
			
			[ProtoEnum(Name=@"eMsgID", Value=101259)]
			eMsgID = 101259
		}
	}
}
