/*
 * Protobuf-net request that carries one int id named cId, numbered 101256.
 */
using System;
using ProtoBuf;

namespace Message
{
	[ProtoContract(Name=@"ReqGetChronicleReward")]
	[Serializable]
	public class ReqGetChronicleReward : IExtensible
	{
		public ReqGetChronicleReward() {}
		
		/// <summary>
		/// Marked required, so cId is serialized every time, including when it holds 0.
		/// </summary>
		private int _cId;
		[ProtoMember(1, IsRequired = true, Name=@"cId", DataFormat = DataFormat.TwosComplement)]
		public int cId
		{
			get { return _cId; }
			set { _cId = value; }
		}
		private IExtension extensionObject;
		IExtension IExtensible.GetExtensionObject(bool createIfMissing)
		{ return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
		
		[ProtoContract(Name=@"MsgID")]
		public enum MsgID
		{
			
			[ProtoEnum(Name=@"eMsgID", Value=101256)]
			eMsgID = 101256
		}
	}
}
