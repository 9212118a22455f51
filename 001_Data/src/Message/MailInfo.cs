/*
 * Holds one mail record as a protobuf-net message: ids, an EnumMailType, a time value, read and
 * get flags, three text fields, a user id and a list of PropItemInfo entries. MailNotice groups
 * these records under a DataHandleType. Each scalar uses a private field whose initializer equals
 * its DefaultValue, so a value equal to that default is not written. A reader that finds the tag
 * missing keeps the same initial value.
 */
using System;
using ProtoBuf;

namespace Message
{
	[ProtoContract(Name=@"MailInfo")]
	[Serializable]
	public class MailInfo : IExtensible
	{
		public MailInfo() {}
		
		private long _uId = default(long);
		[ProtoMember(1, IsRequired = false, Name=@"uId", DataFormat = DataFormat.TwosComplement)]
		[System.ComponentModel.DefaultValue(default(long))]
		public long uId
		{
			get { return _uId; }
			set { _uId = value; }
		}
		/// <summary>
		/// The initializer and the DefaultValue attribute both name receive, and they must stay in
		/// step. A mail of type receive is not written, and the reader relies on the initializer
		/// alone to restore it.
		/// </summary>
		private EnumMailType _type = EnumMailType.receive;
		[ProtoMember(2, IsRequired = false, Name=@"type", DataFormat = DataFormat.TwosComplement)]
		[System.ComponentModel.DefaultValue(EnumMailType.receive)]
		public EnumMailType type
		{
			get { return _type; }
			set { _type = value; }
		}
		/// <summary>
		/// mailTime is a 64-bit varint. Zero is omitted and reads back as zero, so a real value of
		/// zero cannot be told apart from one that was never set.
		/// </summary>
		private long _mailTime = default(long);
		[ProtoMember(3, IsRequired = false, Name=@"mailTime", DataFormat = DataFormat.TwosComplement)]
		[System.ComponentModel.DefaultValue(default(long))]
		public long mailTime
		{
			get { return _mailTime; }
			set { _mailTime = value; }
		}
		private bool _isRead = default(bool);
		[ProtoMember(4, IsRequired = false, Name=@"isRead", DataFormat = DataFormat.Default)]
		[System.ComponentModel.DefaultValue(default(bool))]
		public bool isRead
		{
			get { return _isRead; }
			set { _isRead = value; }
		}
		private bool _isGet = default(bool);
		[ProtoMember(5, IsRequired = false, Name=@"isGet", DataFormat = DataFormat.Default)]
		[System.ComponentModel.DefaultValue(default(bool))]
		public bool isGet
		{
			get { return _isGet; }
			set { _isGet = value; }
		}
		private string _mailContent = "";
		[ProtoMember(6, IsRequired = false, Name=@"mailContent", DataFormat = DataFormat.Default)]
		[System.ComponentModel.DefaultValue("")]
		public string mailContent
		{
			get { return _mailContent; }
			set { _mailContent = value; }
		}
		private string _SName = "";
		[ProtoMember(7, IsRequired = false, Name=@"SName", DataFormat = DataFormat.Default)]
		[System.ComponentModel.DefaultValue("")]
		public string SName
		{
			get { return _SName; }
			set { _SName = value; }
		}
		private string _CName = "";
		[ProtoMember(8, IsRequired = false, Name=@"CName", DataFormat = DataFormat.Default)]
		[System.ComponentModel.DefaultValue("")]
		public string CName
		{
			get { return _CName; }
			set { _CName = value; }
		}
		private long _userId = default(long);
		[ProtoMember(9, IsRequired = false, Name=@"userId", DataFormat = DataFormat.TwosComplement)]
		[System.ComponentModel.DefaultValue(default(long))]
		public long userId
		{
			get { return _userId; }
			set { _userId = value; }
		}
		/// <summary>
		/// items is getter-only, so protobuf-net adds each repeated tag-10 entry to this existing
		/// list. Merging a second read into the same MailInfo appends to the items already present.
		/// </summary>
		private readonly System.Collections.Generic.List<PropItemInfo> _items = new System.Collections.Generic.List<PropItemInfo>();
		[ProtoMember(10, Name=@"items", DataFormat = DataFormat.Default)]
		public System.Collections.Generic.List<PropItemInfo> items
		{
			get { return _items; }
		}
		
		private IExtension extensionObject;
		IExtension IExtensible.GetExtensionObject(bool createIfMissing)
		{ return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
	}
}
