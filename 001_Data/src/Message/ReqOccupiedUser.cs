using System;
using ProtoBuf;

namespace Message
{
	/// <summary>
	/// A field-less protobuf-net request whose body is empty on the wire. The nested MsgID value
	/// 101164 is its only distinguishing data.
	/// </summary>
	[ProtoContract(Name=@"ReqOccupiedUser")]
	[Serializable]
	public class ReqOccupiedUser : IExtensible
	{
		public ReqOccupiedUser() {}
		
		private IExtension extensionObject;
		IExtension IExtensible.GetExtensionObject(bool createIfMissing)
		{ return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
		
		[ProtoContract(Name=@"MsgID")]
		public enum MsgID
		{
			
			[ProtoEnum(Name=@"eMsgID", Value=101164)]
			eMsgID = 101164
		}
	}
}
