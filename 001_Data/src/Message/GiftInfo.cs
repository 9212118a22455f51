/*
 * Describes one gift offer: image name, discount text, remaining time, an identifier, the
 * PropItemInfo items it holds, a purchase limit and counts, a product id, a type number and a name
 * number. Fields are optional on tags 1 to 11; strings default to empty and numbers to zero.
 */
using System;
using ProtoBuf;

namespace Message
{
	[ProtoContract(Name=@"GiftInfo")]
	[Serializable]
	public class GiftInfo : IExtensible
	{
		public GiftInfo() {}
		
		/// <summary>
		/// Starts as the empty string rather than null, so a reader that finds no tag 1 still gets
		/// ""; an empty value is also not written.
		/// </summary>
		private string _imgName = "";
		[ProtoMember(1, IsRequired = false, Name=@"imgName", DataFormat = DataFormat.Default)]
		[System.ComponentModel.DefaultValue("")]
		public string imgName
		{
			get { return _imgName; }
			set { _imgName = value; }
		}
		/// <summary>
		/// Stored as text, not a number, so it passes through as sent, with no parsing.
		/// </summary>
		private string _disCount = "";
		[ProtoMember(2, IsRequired = false, Name=@"disCount", DataFormat = DataFormat.Default)]
		[System.ComponentModel.DefaultValue("")]
		public string disCount
		{
			get { return _disCount; }
			set { _disCount = value; }
		}
		private long _remainTime = default(long);
		[ProtoMember(3, IsRequired = false, Name=@"remainTime", DataFormat = DataFormat.TwosComplement)]
		[System.ComponentModel.DefaultValue(default(long))]
		public long remainTime
		{
			get { return _remainTime; }
			set { _remainTime = value; }
		}
		private long _gId = default(long);
		[ProtoMember(4, IsRequired = false, Name=@"gId", DataFormat = DataFormat.TwosComplement)]
		[System.ComponentModel.DefaultValue(default(long))]
		public long gId
		{
			get { return _gId; }
			set { _gId = value; }
		}
		/// <summary>
		/// The repeated tag 5 list is created with the object and never replaced; merging appends
		/// items, and an empty list adds no bytes.
		/// </summary>
		private readonly System.Collections.Generic.List<PropItemInfo> _propList = new System.Collections.Generic.List<PropItemInfo>();
		[ProtoMember(5, Name=@"propList", DataFormat = DataFormat.Default)]
		public System.Collections.Generic.List<PropItemInfo> propList
		{
			get { return _propList; }
		}
		
		/// <summary>
		/// payLimit, payCount and remainCount are stored independently; nothing here computes
		/// remainCount from the other two or checks payCount against payLimit.
		/// </summary>
		private int _payLimit = default(int);
		[ProtoMember(6, IsRequired = false, Name=@"payLimit", DataFormat = DataFormat.TwosComplement)]
		[System.ComponentModel.DefaultValue(default(int))]
		public int payLimit
		{
			get { return _payLimit; }
			set { _payLimit = value; }
		}
		private int _payCount = default(int);
		[ProtoMember(7, IsRequired = false, Name=@"payCount", DataFormat = DataFormat.TwosComplement)]
		[System.ComponentModel.DefaultValue(default(int))]
		public int payCount
		{
			get { return _payCount; }
			set { _payCount = value; }
		}
		private int _remainCount = default(int);
		[ProtoMember(8, IsRequired = false, Name=@"remainCount", DataFormat = DataFormat.TwosComplement)]
		[System.ComponentModel.DefaultValue(default(int))]
		public int remainCount
		{
			get { return _remainCount; }
			set { _remainCount = value; }
		}
		/// <summary>
		/// Empty by default like the other strings, so an offer without a product id reads back as
		/// "" rather than null.
		/// </summary>
		private string _productId = "";
		[ProtoMember(9, IsRequired = false, Name=@"productId", DataFormat = DataFormat.Default)]
		[System.ComponentModel.DefaultValue("")]
		public string productId
		{
			get { return _productId; }
			set { _productId = value; }
		}
		private int _gType = default(int);
		[ProtoMember(10, IsRequired = false, Name=@"gType", DataFormat = DataFormat.TwosComplement)]
		[System.ComponentModel.DefaultValue(default(int))]
		public int gType
		{
			get { return _gType; }
			set { _gType = value; }
		}
		/// <summary>
		/// An int, unlike the string fields, defaulting to zero; the class holds only the number.
		/// </summary>
		private int _giftName = default(int);
		[ProtoMember(11, IsRequired = false, Name=@"giftName", DataFormat = DataFormat.TwosComplement)]
		[System.ComponentModel.DefaultValue(default(int))]
		public int giftName
		{
			get { return _giftName; }
			set { _giftName = value; }
		}
		private IExtension extensionObject;
		IExtension IExtensible.GetExtensionObject(bool createIfMissing)
		{ return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
	}
}
