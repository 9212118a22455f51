/*
 * Protobuf-net request that carries a bag entry id, a numeric type and a count, numbered 101150.
 * All three fields are optional varints that are dropped from the bytes when they are zero.
 */
using System;
using ProtoBuf;

namespace Message
{
	[ProtoContract(Name=@"ReqCustomRecruitHero")]
	[Serializable]
	public class ReqCustomRecruitHero : IExtensible
	{
		public ReqCustomRecruitHero() {}
		
		private long _bagUId = default(long);
		[ProtoMember(1, IsRequired = false, Name=@"bagUId", DataFormat = DataFormat.TwosComplement)]
		[System.ComponentModel.DefaultValue(default(long))]
		public long bagUId
		{
			get { return _bagUId; }
			set { _bagUId = value; }
		}
		/// <summary>
		/// The type is a raw int rather than an enum, so any integer passes through serialization
		/// unchecked.
		/// </summary>
		private int _type = default(int);
		[ProtoMember(2, IsRequired = false, Name=@"type", DataFormat = DataFormat.TwosComplement)]
		[System.ComponentModel.DefaultValue(default(int))]
		public int type
		{
			get { return _type; }
			set { _type = value; }
		}
		/// <summary>
		/// A count of 0 is the default and is left out. A count of 3 encodes as the field-3 key
		/// followed by the single varint byte 3.
		/// </summary>
		private int _count = default(int);
		[ProtoMember(3, IsRequired = false, Name=@"count", DataFormat = DataFormat.TwosComplement)]
		[System.ComponentModel.DefaultValue(default(int))]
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
			
			[ProtoEnum(Name=@"eMsgID", Value=101150)]
			eMsgID = 101150
		}
	}
}
