/*
 * Sends a batch of ChannelInfo entries with a handling type, paired with the number 101114 by the
 * nested enum.
 */
using System;
using System.Collections.Generic;
using ProtoBuf;

namespace Message
{
	[ProtoContract(Name=@"ChannelInfoNotice")]
	[Serializable]
	public class ChannelInfoNotice : IExtensible
	{
		public ChannelInfoNotice() {}
		
		/// <summary>
		/// Getter-only list: decoding adds to the existing list rather than replacing it, so
		/// decoding twice into one instance would keep the entries from the first pass.
		/// </summary>
		private readonly List<ChannelInfo> _list = new List<ChannelInfo>();
		[ProtoMember(1, Name=@"list", DataFormat = DataFormat.Default)]
		public List<ChannelInfo> list
		{
			get { return _list; }
		}
		private DataHandleType _type;
		[ProtoMember(2, IsRequired = true, Name=@"type", DataFormat = DataFormat.TwosComplement)]
		public DataHandleType type
		{
			get { return _type; }
			set { _type = value; }
		}
		private IExtension extensionObject;
		IExtension IExtensible.GetExtensionObject(bool createIfMissing)
		{ return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
		
	  [ProtoContract(Name=@"MsgID")]
		public enum MsgID
		{
			
			[ProtoEnum(Name=@"eMsgID", Value=101114)]
			eMsgID = 101114
		}
	}
}
