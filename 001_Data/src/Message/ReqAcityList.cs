/*
 * Protobuf-net request with no fields of its own, so its body encodes to zero bytes; only its
 * MsgID value 101124 sets it apart.
 */
using System;
using ProtoBuf;

namespace Message
{
	[ProtoContract(Name=@"ReqAcityList")]
	[Serializable]
	public class ReqAcityList : IExtensible
	{
		public ReqAcityList() {}
		
		/// <summary>
		/// Keeps any fields read during deserialization whose tag numbers this class does not
		/// declare.
		/// </summary>
		private IExtension extensionObject;
		IExtension IExtensible.GetExtensionObject(bool createIfMissing)
		{ return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
		
		[ProtoContract(Name=@"MsgID")]
		public enum MsgID
		{
			
			[ProtoEnum(Name=@"eMsgID", Value=101124)]
			eMsgID = 101124
		}
	}
}
