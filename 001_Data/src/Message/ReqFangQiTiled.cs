/*
 * Protobuf-net request that pairs a cancel flag with a star id, a map Point and an event id,
 * numbered 101154. Every field is optional and is skipped while it equals its default.
 */
using System;
using ProtoBuf;

namespace Message
{
	[ProtoContract(Name=@"ReqFangQiTiled")]
	[Serializable]
	public class ReqFangQiTiled : IExtensible
	{
		public ReqFangQiTiled() {}
		
		/// <summary>
		/// False is the default, so only a true value puts field 1 on the wire.
		/// </summary>
		private bool _isCancel = default(bool);
		[ProtoMember(1, IsRequired = false, Name=@"isCancel", DataFormat = DataFormat.Default)]
		[System.ComponentModel.DefaultValue(default(bool))]
		public bool isCancel
		{
			get { return _isCancel; }
			set { _isCancel = value; }
		}
		private int _starId = default(int);
		[ProtoMember(2, IsRequired = false, Name=@"starId", DataFormat = DataFormat.TwosComplement)]
		[System.ComponentModel.DefaultValue(default(int))]
		public int starId
		{
			get { return _starId; }
			set { _starId = value; }
		}
		/// <summary>
		/// While this is null, no field 3 is written. When set, the Point goes out as a nested
		/// length-prefixed message.
		/// </summary>
		private Point _point = null;
		[ProtoMember(3, IsRequired = false, Name=@"point", DataFormat = DataFormat.Default)]
		[System.ComponentModel.DefaultValue(null)]
		public Point point
		{
			get { return _point; }
			set { _point = value; }
		}
		/// <summary>
		/// An eventId of 0 matches the default and is omitted, so the receiver reads 0 whether or
		/// not it was sent.
		/// </summary>
		private long _eventId = default(long);
		[ProtoMember(4, IsRequired = false, Name=@"eventId", DataFormat = DataFormat.TwosComplement)]
		[System.ComponentModel.DefaultValue(default(long))]
		public long eventId
		{
			get { return _eventId; }
			set { _eventId = value; }
		}
		private IExtension extensionObject;
		IExtension IExtensible.GetExtensionObject(bool createIfMissing)
		{ return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
		
		[ProtoContract(Name=@"MsgID")]
		public enum MsgID
		{
			
			[ProtoEnum(Name=@"eMsgID", Value=101154)]
			eMsgID = 101154
		}
	}
}
