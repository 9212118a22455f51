/*
 * Sends an optional starId and an optional nested Point as protobuf-net fields 1 and 2, under
 * message id 101185.
 */
using System;
using ProtoBuf;

namespace Message
{
	[ProtoContract(Name=@"ReqTiledDetailInfo")]
	[Serializable]
	public class ReqTiledDetailInfo : IExtensible
	{
		public ReqTiledDetailInfo() {}
		
		private int _starId = default(int);
		[ProtoMember(1, IsRequired = false, Name=@"starId", DataFormat = DataFormat.TwosComplement)]
		[System.ComponentModel.DefaultValue(default(int))]
		public int starId
		{
			get { return _starId; }
			set { _starId = value; }
		}
		private Point _point = null;
		/// <summary>
		/// Point is a nested message that defaults to null. A null point is omitted, and a reader
		/// that sees no tag 2 keeps null, so code reading point should expect null.
		/// </summary>
		[ProtoMember(2, IsRequired = false, Name=@"point", DataFormat = DataFormat.Default)]
		[System.ComponentModel.DefaultValue(null)]
		public Point point
		{
			get { return _point; }
			set { _point = value; }
		}
		private IExtension extensionObject;
		IExtension IExtensible.GetExtensionObject(bool createIfMissing)
		{ return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
		
		[ProtoContract(Name=@"MsgID")]
		public enum MsgID
		{
			
			[ProtoEnum(Name=@"eMsgID", Value=101185)]
			eMsgID = 101185
		}
	}
}
