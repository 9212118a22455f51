/*
 * Pairs a CId with a union id in a small protobuf message. Both are varint fields that are left
 * off the wire when zero, so a reader sees 0 for any field the sender never set.
 */
using System;
using ProtoBuf;

namespace Message
{
	[ProtoContract(Name=@"NPCBelongInfo")]
	[Serializable]
	public class NPCBelongInfo : IExtensible
	{
		public NPCBelongInfo() {}
		
		private int _CId = default(int);
		[ProtoMember(1, IsRequired = false, Name=@"CId", DataFormat = DataFormat.TwosComplement)]
		[System.ComponentModel.DefaultValue(default(int))]
		public int CId
		{
			get { return _CId; }
			set { _CId = value; }
		}
		private long _unionId = default(long);
		[ProtoMember(2, IsRequired = false, Name=@"unionId", DataFormat = DataFormat.TwosComplement)]
		[System.ComponentModel.DefaultValue(default(long))]
		public long unionId
		{
			get { return _unionId; }
			set { _unionId = value; }
		}
		private IExtension extensionObject;
		IExtension IExtensible.GetExtensionObject(bool createIfMissing)
		{ return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
	}
}
