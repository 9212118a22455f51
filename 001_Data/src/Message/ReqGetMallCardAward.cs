/*
 * Protobuf-net request that carries a single product id string, numbered 114106.
 */
using System;
using ProtoBuf;

namespace Message
{
	[ProtoContract(Name=@"ReqGetMallCardAward")]
	[Serializable]
	public class ReqGetMallCardAward : IExtensible
	{
		public ReqGetMallCardAward() {}
		
		/// <summary>
		/// Starts as an empty string. An empty productId equals the default and is not emitted,
		/// while any other value goes out as a length-prefixed field 1.
		/// </summary>
		private string _productId = "";
		[ProtoMember(1, IsRequired = false, Name=@"productId", DataFormat = DataFormat.Default)]
		[System.ComponentModel.DefaultValue("")]
		public string productId
		{
			get { return _productId; }
			set { _productId = value; }
		}
		private IExtension extensionObject;
		IExtension IExtensible.GetExtensionObject(bool createIfMissing)
		{ return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
		
		[ProtoContract(Name=@"MsgID")]
		public enum MsgID
		{
			
			[ProtoEnum(Name=@"eMsgID", Value=114106)]
			eMsgID = 114106
		}
	}
}
