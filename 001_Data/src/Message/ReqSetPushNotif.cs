/*
 * Request carrying a list of PushNotifItem entries, paired with the number 116001 by the nested
 * enum.
 */
using System;
using System.Collections.Generic;
using ProtoBuf;

namespace Message
{
	[ProtoContract(Name=@"ReqSetPushNotif")]
	[Serializable]
	public class ReqSetPushNotif : IExtensible
	{
		public ReqSetPushNotif() {}
		
		/// <summary>
		/// Repeated field with no setter: entries are added to this list, and an empty list yields
		/// a message with no fields, which decodes back to an empty list, not null.
		/// </summary>
		private readonly List<PushNotifItem> _pushNotifList = new List<PushNotifItem>();
		[ProtoMember(1, Name=@"pushNotifList", DataFormat = DataFormat.Default)]
		public List<PushNotifItem> pushNotifList
		{
			get { return _pushNotifList; }
		}
		private IExtension extensionObject;
		IExtension IExtensible.GetExtensionObject(bool createIfMissing)
		{ return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
		
	  [ProtoContract(Name=@"MsgID")]
		public enum MsgID
		{
			
			[ProtoEnum(Name=@"eMsgID", Value=116001)]
			eMsgID = 116001
		}
	}
}
