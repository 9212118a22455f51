/*
 * Reply contract that holds two repeated sub-message lists, products and giftBag, and an integer
 * res. Protobuf-net fills the read-only lists in place while decoding, so callers read them after
 * deserialization instead of replacing them.
 */
using System;
using ProtoBuf;

namespace Message
{
	[ProtoContract(Name=@"ResProductList")]
	[Serializable]
	public class ResProductList : IExtensible
	{
		public ResProductList() {}
		
		private readonly System.Collections.Generic.List<ProductInfo> _products = new System.Collections.Generic.List<ProductInfo>();
		/// <summary>
		/// No setter: the list instance is fixed at construction, and decoding appends each
		/// incoming element to it, so a reply with no products leaves it empty.
		/// </summary>
		[ProtoMember(1, Name=@"products", DataFormat = DataFormat.Default)]
		public System.Collections.Generic.List<ProductInfo> products
		{
			get { return _products; }
		}
		
		private readonly System.Collections.Generic.List<GiftInfo> _giftBag = new System.Collections.Generic.List<GiftInfo>();
		[ProtoMember(2, Name=@"giftBag", DataFormat = DataFormat.Default)]
		public System.Collections.Generic.List<GiftInfo> giftBag
		{
			get { return _giftBag; }
		}
		
		private int _res = default(int);
		/// <summary>
		/// Varint int; 0 equals the default and is not serialized.
		/// </summary>
		[ProtoMember(3, IsRequired = false, Name=@"res", DataFormat = DataFormat.TwosComplement)]
		[System.ComponentModel.DefaultValue(default(int))]
		public int res
		{
			get { return _res; }
			set { _res = value; }
		}
		private IExtension extensionObject;
		IExtension IExtensible.GetExtensionObject(bool createIfMissing)
		{ return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
		
		[ProtoContract(Name=@"MsgID")]
		public enum MsgID
		{
			
			[ProtoEnum(Name=@"eMsgID", Value=114110)]
			eMsgID = 114110
		}
	}
}
