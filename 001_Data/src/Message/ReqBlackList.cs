/*
 * Request naming one user id and a handling type, both required, paired with the number 101109 by
 * the nested enum.
 */
using System;
using ProtoBuf;

namespace Message
{
	[ProtoContract(Name=@"ReqBlackList")]
	[Serializable]
	public class ReqBlackList : IExtensible
	{
		public ReqBlackList() {}
		
		/// <summary>
		/// Being required, the id is written even when zero, as the two bytes 0x08 0x00: a key for
		/// tag 1 with varint wire type, then the value.
		/// </summary>
		private long _userId;
		[ProtoMember(1, IsRequired = true, Name=@"userId", DataFormat = DataFormat.TwosComplement)]
		public long userId
		{
			get { return _userId; }
			set { _userId = value; }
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
			
			[ProtoEnum(Name=@"eMsgID", Value=101109)]
			eMsgID = 101109
		}
	}
}
