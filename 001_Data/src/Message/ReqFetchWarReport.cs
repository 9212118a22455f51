/*
 * Protobuf-net request that carries an int type, a long time and an int count, numbered 101300.
 */
using System;
using ProtoBuf;

namespace Message
{
	[ProtoContract(Name=@"ReqFetchWarReport")]
	[Serializable]
	public class ReqFetchWarReport : IExtensible
	{
		public ReqFetchWarReport() {}
		
		/// <summary>
		/// All three fields here are required and have no DefaultValue, so type, time and count are
		/// each written on every serialization, zeros included.
		/// </summary>
		private int _type;
		[ProtoMember(1, IsRequired = true, Name=@"type", DataFormat = DataFormat.TwosComplement)]
		public int type
		{
			get { return _type; }
			set { _type = value; }
		}
		/// <summary>
		/// The time is stored as a signed long varint. Large values such as millisecond counts take
		/// several bytes, and a negative value takes ten.
		/// </summary>
		private long _time;
		[ProtoMember(2, IsRequired = true, Name=@"time", DataFormat = DataFormat.TwosComplement)]
		public long time
		{
			get { return _time; }
			set { _time = value; }
		}
		private int _count;
		[ProtoMember(3, IsRequired = true, Name=@"count", DataFormat = DataFormat.TwosComplement)]
		public int count
		{
			get { return _count; }
			set { _count = value; }
		}
		private IExtension extensionObject;
		IExtension IExtensible.GetExtensionObject(bool createIfMissing)
		{ return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
		
		[ProtoContract(Name=@"MsgID")]
		public enum MsgID
		{
			
			[ProtoEnum(Name=@"eMsgID", Value=101300)]
			eMsgID = 101300
		}
	}
}
