/*
 * Contains no fields of its own, so serializing it writes only unknown fields held in the
 * extension object; its message id is 101206.
 */
using System;
using ProtoBuf;

namespace Message
{
	[ProtoContract(Name=@"ReqTerritoryWithTKYS")]
	[Serializable]
	public class ReqTerritoryWithTKYS : IExtensible
	{
		public ReqTerritoryWithTKYS() {}
		
		private IExtension extensionObject;
		IExtension IExtensible.GetExtensionObject(bool createIfMissing)
		{ return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
		
		[ProtoContract(Name=@"MsgID")]
		public enum MsgID
		{
			
			[ProtoEnum(Name=@"eMsgID", Value=101206)]
			eMsgID = 101206
		}
	}
}
