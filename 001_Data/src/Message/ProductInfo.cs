/*
 * Describes a product by its string productId, a status, a payCount and a workTime, all optional
 * protobuf fields.
 */
using System;
using ProtoBuf;

namespace Message
{
	[ProtoContract(Name=@"ProductInfo")]
	[Serializable]
	public class ProductInfo : IExtensible
	{
		public ProductInfo() {}
		
		/// <summary>
		/// productId is a string key rather than an int and is sent length-delimited. An empty id
		/// is omitted and reads back as "".
		/// </summary>
		private string _productId = "";
		[ProtoMember(1, IsRequired = false, Name=@"productId", DataFormat = DataFormat.Default)]
		[System.ComponentModel.DefaultValue("")]
		public string productId
		{
			get { return _productId; }
			set { _productId = value; }
		}
		/// <summary>
		/// status is a plain int whose values are not fixed by any enum here, and 0 is not written.
		/// </summary>
		private int _status = default(int);
		[ProtoMember(2, IsRequired = false, Name=@"status", DataFormat = DataFormat.TwosComplement)]
		[System.ComponentModel.DefaultValue(default(int))]
		public int status
		{
			get { return _status; }
			set { _status = value; }
		}
		private int _payCount = default(int);
		[ProtoMember(3, IsRequired = false, Name=@"payCount", DataFormat = DataFormat.TwosComplement)]
		[System.ComponentModel.DefaultValue(default(int))]
		public int payCount
		{
			get { return _payCount; }
			set { _payCount = value; }
		}
		/// <summary>
		/// workTime is a long varint that reads back as 0 when absent.
		/// </summary>
		private long _workTime = default(long);
		[ProtoMember(4, IsRequired = false, Name=@"workTime", DataFormat = DataFormat.TwosComplement)]
		[System.ComponentModel.DefaultValue(default(long))]
		public long workTime
		{
			get { return _workTime; }
			set { _workTime = value; }
		}
		private IExtension extensionObject;
		IExtension IExtensible.GetExtensionObject(bool createIfMissing)
		{ return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
	}
}
