using System;
using ProtoBuf;

namespace Message
{
	/// <summary>
	/// A protobuf-net request with message number 114107 that carries a product id string, a
	/// platform number, a type, a gid, a gType and a server IP string. All six fields are optional,
	/// and each is skipped while it holds its default of an empty string or zero.
	/// </summary>
	[ProtoContract(Name=@"ReqPayItem")]
	[Serializable]
	public class ReqPayItem : IExtensible
	{
		public ReqPayItem() {}
		
		/// <summary>
		/// Field 1 is a length-prefixed string. An empty productId is not written at all.
		/// </summary>
		private string _productId = "";
		[ProtoMember(1, IsRequired = false, Name=@"productId", DataFormat = DataFormat.Default)]
		[System.ComponentModel.DefaultValue("")]
		public string productId
		{
			get { return _productId; }
			set { _productId = value; }
		}
		private int _platformId = default(int);
		[ProtoMember(2, IsRequired = false, Name=@"platformId", DataFormat = DataFormat.TwosComplement)]
		[System.ComponentModel.DefaultValue(default(int))]
		public int platformId
		{
			get { return _platformId; }
			set { _platformId = value; }
		}
		/// <summary>
		/// type and gType are separate int32 fields with tags 3 and 5. gid, between them, is a
		/// 64-bit varint.
		/// </summary>
		private int _type = default(int);
		[ProtoMember(3, IsRequired = false, Name=@"type", DataFormat = DataFormat.TwosComplement)]
		[System.ComponentModel.DefaultValue(default(int))]
		public int type
		{
			get { return _type; }
			set { _type = value; }
		}
		private long _gid = default(long);
		[ProtoMember(4, IsRequired = false, Name=@"gid", DataFormat = DataFormat.TwosComplement)]
		[System.ComponentModel.DefaultValue(default(long))]
		public long gid
		{
			get { return _gid; }
			set { _gid = value; }
		}
		private int _gType = default(int);
		[ProtoMember(5, IsRequired = false, Name=@"gType", DataFormat = DataFormat.TwosComplement)]
		[System.ComponentModel.DefaultValue(default(int))]
		public int gType
		{
			get { return _gType; }
			set { _gType = value; }
		}
		/// <summary>
		/// The server IP travels as plain text. This class does not check its format.
		/// </summary>
		private string _serverIp = "";
		[ProtoMember(6, IsRequired = false, Name=@"serverIp", DataFormat = DataFormat.Default)]
		[System.ComponentModel.DefaultValue("")]
		public string serverIp
		{
			get { return _serverIp; }
			set { _serverIp = value; }
		}
		private IExtension extensionObject;
		IExtension IExtensible.GetExtensionObject(bool createIfMissing)
		{ return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
		
		[ProtoContract(Name=@"MsgID")]
		public enum MsgID
		{
			
			[ProtoEnum(Name=@"eMsgID", Value=114107)]
			eMsgID = 114107
		}
	}
}
