/*
 * Protobuf-net notice with no fields, so only its arrival carries meaning; the nested MsgID enum
 * pairs it with id 800111.
 */
using System;
using ProtoBuf;

namespace Message
{
	[ProtoContract(Name=@"AnnouncementNotice")]
	[Serializable]
	public class AnnouncementNotice : IExtensible
	{
		public AnnouncementNotice() {}
		
		private IExtension extensionObject;
		IExtension IExtensible.GetExtensionObject(bool createIfMissing)
		{ return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
		
		[ProtoContract(Name=@"MsgID")]
		public enum MsgID
		{
			
			[ProtoEnum(Name=@"eMsgID", Value=800111)]
			eMsgID = 800111
		}
	}
}
