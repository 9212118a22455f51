/*
 * Protobuf-net request that carries one hero id, numbered 101262.
 */
using System;
using ProtoBuf;

namespace Message
{
	[ProtoContract(Name=@"ReqDecomposeSkill")]
	[Serializable]
	public class ReqDecomposeSkill : IExtensible
	{
		public ReqDecomposeSkill() {}
		
		/// <summary>
		/// Marked required, so the id is always emitted; a zero heroId still costs a key byte and a
		/// value byte.
		/// </summary>
		private long _heroId;
		[ProtoMember(1, IsRequired = true, Name=@"heroId", DataFormat = DataFormat.TwosComplement)]
		public long heroId
		{
			get { return _heroId; }
			set { _heroId = value; }
		}
		private IExtension extensionObject;
		IExtension IExtensible.GetExtensionObject(bool createIfMissing)
		{ return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
		
		[ProtoContract(Name=@"MsgID")]
		public enum MsgID
		{
			
			[ProtoEnum(Name=@"eMsgID", Value=101262)]
			eMsgID = 101262
		}
	}
}
