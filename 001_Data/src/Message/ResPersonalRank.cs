/*
 * Protobuf-net contract for a reply that carries one integer rank at tag 1, together with a shared
 * extension slot and a nested MsgID constant that identifies the message.
 */
using System;
using ProtoBuf;

namespace Message
{
	[ProtoContract(Name=@"ResPersonalRank")]
	[Serializable]
	public class ResPersonalRank : IExtensible
	{
		public ResPersonalRank() {}
		
		private int _rank = default(int);
		/// <summary>
		/// Written as a plain varint; a rank of 0 equals the DefaultValue and is left off the wire.
		/// </summary>
		[ProtoMember(1, IsRequired = false, Name=@"rank", DataFormat = DataFormat.TwosComplement)]
		[System.ComponentModel.DefaultValue(default(int))]
		public int rank
		{
			get { return _rank; }
			set { _rank = value; }
		}
		private IExtension extensionObject;
		IExtension IExtensible.GetExtensionObject(bool createIfMissing)
		{ return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
		
		[ProtoContract(Name=@"MsgID")]
		public enum MsgID
		{
			
			[ProtoEnum(Name=@"eMsgID", Value=101167)]
			eMsgID = 101167
		}
	}
}
