using System;
using ProtoBuf;

namespace Message
{
	/// <summary>
	/// A protobuf-net request with message number 101257 that carries one cId number.
	/// </summary>
	[ProtoContract(Name=@"ReqRefreshOnTimeOver")]
	[Serializable]
	public class ReqRefreshOnTimeOver : IExtensible
	{
		public ReqRefreshOnTimeOver() {}
		
		/// <summary>
		/// cId is marked required, so it is written on every send, even when its value is 0.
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
			
			[ProtoEnum(Name=@"eMsgID", Value=101257)]
			eMsgID = 101257
		}
	}
}
