/*
 * Describes a map trade entry as a protobuf-net message with an integer cId, a 64-bit end time and
 * a remaining troop count.
 */
using System;
using ProtoBuf;

namespace Message
{
	[ProtoContract(Name=@"MapTradeData")]
	[Serializable]
	public class MapTradeData : IExtensible
	{
		public MapTradeData() {}
		
		private int _cId = default(int);
		[ProtoMember(1, IsRequired = false, Name=@"cId", DataFormat = DataFormat.TwosComplement)]
		[System.ComponentModel.DefaultValue(default(int))]
		public int cId
		{
			get { return _cId; }
			set { _cId = value; }
		}
		private long _endTime = default(long);
		[ProtoMember(2, IsRequired = false, Name=@"endTime", DataFormat = DataFormat.TwosComplement)]
		[System.ComponentModel.DefaultValue(default(long))]
		public long endTime
		{
			get { return _endTime; }
			set { _endTime = value; }
		}
		/// <summary>
		/// remainTroopNum is a signed int written as a plain varint. A value of 0 sends nothing, 5
		/// sends one byte, and a negative number takes ten bytes.
		/// </summary>
		private int _remainTroopNum = default(int);
		[ProtoMember(3, IsRequired = false, Name=@"remainTroopNum", DataFormat = DataFormat.TwosComplement)]
		[System.ComponentModel.DefaultValue(default(int))]
		public int remainTroopNum
		{
			get { return _remainTroopNum; }
			set { _remainTroopNum = value; }
		}
		private IExtension extensionObject;
		IExtension IExtensible.GetExtensionObject(bool createIfMissing)
		{ return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
	}
}
