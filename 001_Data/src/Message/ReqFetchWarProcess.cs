/*
 * Protobuf-net request that carries one process id, numbered 101303.
 */
using System;
using ProtoBuf;

namespace Message
{
	[ProtoContract(Name=@"ReqFetchWarProcess")]
	[Serializable]
	public class ReqFetchWarProcess : IExtensible
	{
		public ReqFetchWarProcess() {}
		
		/// <summary>
		/// Marked required, so processId is written even when it is 0. Negative values take ten
		/// bytes as two's-complement varints.
		/// </summary>
		private long _processId;
		[ProtoMember(1, IsRequired = true, Name=@"processId", DataFormat = DataFormat.TwosComplement)]
		public long processId
		{
			get { return _processId; }
			set { _processId = value; }
		}
		private IExtension extensionObject;
		IExtension IExtensible.GetExtensionObject(bool createIfMissing)
		{ return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
		
		[ProtoContract(Name=@"MsgID")]
		public enum MsgID
		{
			
			[ProtoEnum(Name=@"eMsgID", Value=101303)]
			eMsgID = 101303
		}
	}
}
