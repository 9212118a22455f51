/*
 * Protobuf-net request that names a user id and an int tile id, numbered 101144. Both are optional
 * varints and are skipped when they are zero.
 */
using System;
using ProtoBuf;

namespace Message
{
	[ProtoContract(Name=@"ReqAppointCityLeader")]
	[Serializable]
	public class ReqAppointCityLeader : IExtensible
	{
		public ReqAppointCityLeader() {}
		
		private long _userId = default(long);
		[ProtoMember(1, IsRequired = false, Name=@"userId", DataFormat = DataFormat.TwosComplement)]
		[System.ComponentModel.DefaultValue(default(long))]
		public long userId
		{
			get { return _userId; }
			set { _userId = value; }
		}
		/// <summary>
		/// A tileId of 0 equals the default and is never written, so the receiver sees 0 whether or
		/// not it was sent. A negative id takes ten bytes as a two's-complement varint.
		/// </summary>
		private int _tileId = default(int);
		[ProtoMember(2, IsRequired = false, Name=@"tileId", DataFormat = DataFormat.TwosComplement)]
		[System.ComponentModel.DefaultValue(default(int))]
		public int tileId
		{
			get { return _tileId; }
			set { _tileId = value; }
		}
		private IExtension extensionObject;
		IExtension IExtensible.GetExtensionObject(bool createIfMissing)
		{ return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
		
		[ProtoContract(Name=@"MsgID")]
		public enum MsgID
		{
			
			[ProtoEnum(Name=@"eMsgID", Value=101144)]
			eMsgID = 101144
		}
	}
}
