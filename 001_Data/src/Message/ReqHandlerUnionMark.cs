/*
 * Protobuf-net request that places or cancels a named mark at a map position, numbered 101128. It
 * carries a star id, a Point, a name, a description and a cancel flag, all optional and skipped
 * while they equal their defaults.
 */
using System;
using ProtoBuf;

namespace Message
{
	[ProtoContract(Name=@"ReqHandlerUnionMark")]
	[Serializable]
	public class ReqHandlerUnionMark : IExtensible
	{
		public ReqHandlerUnionMark() {}
		
		private int _starId = default(int);
		[ProtoMember(1, IsRequired = false, Name=@"starId", DataFormat = DataFormat.TwosComplement)]
		[System.ComponentModel.DefaultValue(default(int))]
		public int starId
		{
			get { return _starId; }
			set { _starId = value; }
		}
		/// <summary>
		/// Null by default, so no field 2 is written until a Point is assigned. It is then encoded
		/// as a nested length-prefixed message.
		/// </summary>
		private Point _point = null;
		[ProtoMember(2, IsRequired = false, Name=@"point", DataFormat = DataFormat.Default)]
		[System.ComponentModel.DefaultValue(null)]
		public Point point
		{
			get { return _point; }
			set { _point = value; }
		}
		/// <summary>
		/// The mark name and the mark description both default to empty strings, and each is left
		/// out of the bytes while it is empty.
		/// </summary>
		private string _markName = "";
		[ProtoMember(3, IsRequired = false, Name=@"markName", DataFormat = DataFormat.Default)]
		[System.ComponentModel.DefaultValue("")]
		public string markName
		{
			get { return _markName; }
			set { _markName = value; }
		}
		private string _markDes = "";
		[ProtoMember(4, IsRequired = false, Name=@"markDes", DataFormat = DataFormat.Default)]
		[System.ComponentModel.DefaultValue("")]
		public string markDes
		{
			get { return _markDes; }
			set { _markDes = value; }
		}
		/// <summary>
		/// Only true puts field 5 on the wire. A mark request with isCancel left false encodes just
		/// its position and text fields.
		/// </summary>
		private bool _isCancel = default(bool);
		[ProtoMember(5, IsRequired = false, Name=@"isCancel", DataFormat = DataFormat.Default)]
		[System.ComponentModel.DefaultValue(default(bool))]
		public bool isCancel
		{
			get { return _isCancel; }
			set { _isCancel = value; }
		}
		private IExtension extensionObject;
		IExtension IExtensible.GetExtensionObject(bool createIfMissing)
		{ return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
		
		[ProtoContract(Name=@"MsgID")]
		public enum MsgID
		{
			
			[ProtoEnum(Name=@"eMsgID", Value=101128)]
			eMsgID = 101128
		}
	}
}
