/*
 * A protobuf-net request with message number 101155 that carries a city, army and squad number, a
 * flag and a hero number. Every field is optional, and protobuf-net leaves a field off the wire
 * while it holds its DefaultValue. A receiver therefore cannot tell a zero or false value from a
 * missing one.
 */
using System;
using ProtoBuf;

namespace Message
{
	[ProtoContract(Name=@"ReqHeroShangzhen")]
	[Serializable]
	public class ReqHeroShangzhen : IExtensible
	{
		public ReqHeroShangzhen() {}
		
		/// <summary>
		/// Fields 1 to 3 are int32 varints. A negative value is sign-extended and takes ten bytes
		/// on the wire.
		/// </summary>
		private int _cityId = default(int);
		[ProtoMember(1, IsRequired = false, Name=@"cityId", DataFormat = DataFormat.TwosComplement)]
		[System.ComponentModel.DefaultValue(default(int))]
		public int cityId
		{
			get { return _cityId; }
			set { _cityId = value; }
		}
		private int _armyId = default(int);
		[ProtoMember(2, IsRequired = false, Name=@"armyId", DataFormat = DataFormat.TwosComplement)]
		[System.ComponentModel.DefaultValue(default(int))]
		public int armyId
		{
			get { return _armyId; }
			set { _armyId = value; }
		}
		private int _squadId = default(int);
		[ProtoMember(3, IsRequired = false, Name=@"squadId", DataFormat = DataFormat.TwosComplement)]
		[System.ComponentModel.DefaultValue(default(int))]
		public int squadId
		{
			get { return _squadId; }
			set { _squadId = value; }
		}
		private bool _flag = default(bool);
		[ProtoMember(4, IsRequired = false, Name=@"flag", DataFormat = DataFormat.Default)]
		[System.ComponentModel.DefaultValue(default(bool))]
		public bool flag
		{
			get { return _flag; }
			set { _flag = value; }
		}
		/// <summary>
		/// Unlike the int identifiers above, heroId is a 64-bit varint.
		/// </summary>
		private long _heroId = default(long);
		[ProtoMember(5, IsRequired = false, Name=@"heroId", DataFormat = DataFormat.TwosComplement)]
		[System.ComponentModel.DefaultValue(default(long))]
		public long heroId
		{
			get { return _heroId; }
			set { _heroId = value; }
		}
		/// <summary>
		/// Holds fields this contract does not declare. protobuf-net creates it only when it asks
		/// with createIfMissing true, so unknown fields survive a read and re-write.
		/// </summary>
		private IExtension extensionObject;
		IExtension IExtensible.GetExtensionObject(bool createIfMissing)
		{ return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
		
		[ProtoContract(Name=@"MsgID")]
		public enum MsgID
		{
			
			[ProtoEnum(Name=@"eMsgID", Value=101155)]
			eMsgID = 101155
		}
	}
}
