/*
 * Returns an optional integer res, the strings productId and extInfo, and a long orderId, as
 * fields 1 to 4 under message id 114108.
 */
using System;
using ProtoBuf;

namespace Message
{
	[ProtoContract(Name=@"ResPayItem")]
	[Serializable]
	public class ResPayItem : IExtensible
	{
		public ResPayItem() {}
		
		private int _res = default(int);
		[ProtoMember(1, IsRequired = false, Name=@"res", DataFormat = DataFormat.TwosComplement)]
		[System.ComponentModel.DefaultValue(default(int))]
		public int res
		{
			get { return _res; }
			set { _res = value; }
		}
		/// <summary>
		/// Both strings default to "", so an empty productId or extInfo is not written and reads
		/// back as "".
		/// </summary>
		private string _productId = "";
		[ProtoMember(2, IsRequired = false, Name=@"productId", DataFormat = DataFormat.Default)]
		[System.ComponentModel.DefaultValue("")]
		public string productId
		{
			get { return _productId; }
			set { _productId = value; }
		}
		private string _extInfo = "";
		[ProtoMember(3, IsRequired = false, Name=@"extInfo", DataFormat = DataFormat.Default)]
		[System.ComponentModel.DefaultValue("")]
		public string extInfo
		{
			get { return _extInfo; }
			set { _extInfo = value; }
		}
		private long _orderId = default(long);
		/// <summary>
		/// orderId is encoded as a long varint. Its default is 0 and is omitted, so an orderId of 0
		/// and a missing one both read as 0.
		/// </summary>
		[ProtoMember(4, IsRequired = false, Name=@"orderId", DataFormat = DataFormat.TwosComplement)]
		[System.ComponentModel.DefaultValue(default(long))]
		public long orderId
		{
			get { return _orderId; }
			set { _orderId = value; }
		}
		private IExtension extensionObject;
		IExtension IExtensible.GetExtensionObject(bool createIfMissing)
		{ return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
		
		[ProtoContract(Name=@"MsgID")]
		public enum MsgID
		{
			
			/// <summary>
			/// The ProtoEnum Value and the member's numeric value are both 114108, so protobuf-net
			/// and plain C# use the same number for this id.
			/// </summary>
			[ProtoEnum(Name=@"eMsgID", Value=114108)]
			eMsgID = 114108
		}
	}
}
