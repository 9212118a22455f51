/*
 * Protobuf-net request that carries one task id, numbered 101260.
 */
using System;
using ProtoBuf;

namespace Message
{
	[ProtoContract(Name=@"ReqGetTaskReward")]
	[Serializable]
	public class ReqGetTaskReward : IExtensible
	{
		public ReqGetTaskReward() {}
		
		/// <summary>
		/// Marked required without a default, so taskId is written on every serialization, even
		/// when it is 0.
		/// </summary>
		private int _taskId;
		[ProtoMember(1, IsRequired = true, Name=@"taskId", DataFormat = DataFormat.TwosComplement)]
		public int taskId
		{
			get { return _taskId; }
			set { _taskId = value; }
		}
		private IExtension extensionObject;
		IExtension IExtensible.GetExtensionObject(bool createIfMissing)
		{ return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
		
		[ProtoContract(Name=@"MsgID")]
		public enum MsgID
		{
			
			[ProtoEnum(Name=@"eMsgID", Value=101260)]
			eMsgID = 101260
		}
	}
}
