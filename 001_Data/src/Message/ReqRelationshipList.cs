using System;
using ProtoBuf;

namespace Message
{
	/// <summary>
	/// A protobuf-net request with message number 101176 that carries a 64-bit unionId. A zero id
	/// equals the default and is omitted, which leaves the body empty.
	/// </summary>
	[ProtoContract(Name=@"ReqRelationshipList")]
	[Serializable]
	public class ReqRelationshipList : IExtensible
	{
		public ReqRelationshipList() {}
		
		private long _unionId = default(long);
		[ProtoMember(1, IsRequired = false, Name=@"unionId", DataFormat = DataFormat.TwosComplement)]
		[System.ComponentModel.DefaultValue(default(long))]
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
			
			[ProtoEnum(Name=@"eMsgID", Value=101176)]
			eMsgID = 101176
		}
	}
}
