/*
 * Describes one mall card as a protobuf-net message: an integer type, a string product id and a
 * 64-bit remainTime. MallCardNotice carries a single instance of it.
 */
using System;
using ProtoBuf;

namespace Message
{
	[ProtoContract(Name=@"MallCardInfo")]
	[Serializable]
	public class MallCardInfo : IExtensible
	{
		public MallCardInfo() {}
		
		private int _type = default(int);
		[ProtoMember(1, IsRequired = false, Name=@"type", DataFormat = DataFormat.TwosComplement)]
		[System.ComponentModel.DefaultValue(default(int))]
		public int type
		{
			get { return _type; }
			set { _type = value; }
		}
		private string _productId = "";
		[ProtoMember(2, IsRequired = false, Name=@"productId", DataFormat = DataFormat.Default)]
		[System.ComponentModel.DefaultValue("")]
		public string productId
		{
			get { return _productId; }
			set { _productId = value; }
		}
		/// <summary>
		/// remainTime is written as a varint only when it is nonzero. A value of 0 sends no bytes
		/// and reads back as 0 from the field initializer.
		/// </summary>
		private long _remainTime = default(long);
		[ProtoMember(3, IsRequired = false, Name=@"remainTime", DataFormat = DataFormat.TwosComplement)]
		[System.ComponentModel.DefaultValue(default(long))]
		public long remainTime
		{
			get { return _remainTime; }
			set { _remainTime = value; }
		}
		private IExtension extensionObject;
		IExtension IExtensible.GetExtensionObject(bool createIfMissing)
		{ return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
	}
}
