/*
 * Protobuf-net request that carries one union id, numbered 101258.
 */
using System;
using ProtoBuf;

namespace Message
{
	[ProtoContract(Name=@"ReqDeclareWar")]
	[Serializable]
	public class ReqDeclareWar : IExtensible
	{
		public ReqDeclareWar() {}
		
		/// <summary>
		/// Marked required with no default attribute, so unionId is written even when it is 0.
		/// </summary>
		private long _unionId;
		[ProtoMember(1, IsRequired = true, Name=@"unionId", DataFormat = DataFormat.TwosComplement)]
		public long unionId
		{
			get { return _unionId; }
			set { _unionId = value; }
		}
		private IExtension extensionObject;
		IExtension IExtensible.GetExtensionObject(bool createIfMissing)
		{ return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
		
		[ProtoContract(Name=@"MsgID")]
		public enum MsgID
		{
			
			[ProtoEnum(Name=@"eMsgID", Value=101258)]
			eMsgID = 101258
		}
	}
}
