/*
 * Describes one channel's state as four required protobuf fields: its type, a remaining count and
 * two long timing values. It has no message number of its own and appears as the list entries of
 * ChannelInfoNotice.
 */
using System;
using ProtoBuf;

namespace Message
{
	[ProtoContract(Name=@"ChannelInfo")]
	[Serializable]
	public class ChannelInfo : IExtensible
	{
		public ChannelInfo() {}
		
		/// <summary>
		/// IsRequired makes protobuf-net write every field even at its default, so a zero
		/// remainCount still costs a key byte and a value byte.
		/// </summary>
		private ChannelType _type;
		[ProtoMember(1, IsRequired = true, Name=@"type", DataFormat = DataFormat.TwosComplement)]
		public ChannelType type
		{
			get { return _type; }
			set { _type = value; }
		}
		private int _remainCount;
		[ProtoMember(2, IsRequired = true, Name=@"remainCount", DataFormat = DataFormat.TwosComplement)]
		public int remainCount
		{
			get { return _remainCount; }
			set { _remainCount = value; }
		}
		private long _cdTime;
		[ProtoMember(3, IsRequired = true, Name=@"cdTime", DataFormat = DataFormat.TwosComplement)]
		public long cdTime
		{
			get { return _cdTime; }
			set { _cdTime = value; }
		}
		private long _recoverTime;
		[ProtoMember(4, IsRequired = true, Name=@"recoverTime", DataFormat = DataFormat.TwosComplement)]
		public long recoverTime
		{
			get { return _recoverTime; }
			set { _recoverTime = value; }
		}
		private IExtension extensionObject;
		IExtension IExtensible.GetExtensionObject(bool createIfMissing)
		{ return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
		
	}
}
