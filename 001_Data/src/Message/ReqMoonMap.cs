using System;
using ProtoBuf;

namespace Message
{
	/// <summary>
	/// A request with no fields. Its message number, 101204, is the whole message, and the body
	/// serializes to zero bytes.
	/// </summary>
	[ProtoContract(Name=@"ReqMoonMap")]
	[Serializable]
	public class ReqMoonMap : IExtensible
	{
		public ReqMoonMap() {}
		
		private IExtension extensionObject;
		IExtension IExtensible.GetExtensionObject(bool createIfMissing)
		{ return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
		
		[ProtoContract(Name=@"MsgID")]
		public enum MsgID
		{
			
			[ProtoEnum(Name=@"eMsgID", Value=101204)]
			eMsgID = 101204
		}
	}
}
