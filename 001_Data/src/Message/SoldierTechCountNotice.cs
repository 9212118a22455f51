/*
 * Wire message with an int count and a long time, both optional with zero defaults. A nested MsgID
 * enum holds the value 800139.
 */
using System;
using ProtoBuf;

namespace Message
{
	[ProtoContract(Name=@"SoldierTechCountNotice")]
	[Serializable]
	public class SoldierTechCountNotice : IExtensible
	{
		public SoldierTechCountNotice() {}
		
		private int _count = default(int);
		[ProtoMember(1, IsRequired = false, Name=@"count", DataFormat = DataFormat.TwosComplement)]
		[System.ComponentModel.DefaultValue(default(int))]
		public int count
		{
			get { return _count; }
			set { _count = value; }
		}
		/// <summary>
		/// A zero time is not written, and an absent one reads as 0, so 0 cannot be told from
		/// missing. TwosComplement encodes it as a plain varint, so a negative value takes ten
		/// bytes.
		/// </summary>
		private long _time = default(long);
		[ProtoMember(2, IsRequired = false, Name=@"time", DataFormat = DataFormat.TwosComplement)]
		[System.ComponentModel.DefaultValue(default(long))]
		public long time
		{
			get { return _time; }
			set { _time = value; }
		}
		private IExtension extensionObject;
		IExtension IExtensible.GetExtensionObject(bool createIfMissing)
		{ return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
		
		[ProtoContract(Name=@"MsgID")]
		public enum MsgID
		{
			
			[ProtoEnum(Name=@"eMsgID", Value=800139)]
			eMsgID = 800139
		}
	}
}
