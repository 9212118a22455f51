/*
 * Wire message that wraps a list of SoldierEvent entries. A nested MsgID enum holds one value,
 * 800137.
 */
using System;
using ProtoBuf;

namespace Message
{
	[ProtoContract(Name=@"SoldierEventNotice")]
	[Serializable]
	public class SoldierEventNotice : IExtensible
	{
		public SoldierEventNotice() {}
		
		/// <summary>
		/// The list is readonly and has no setter. Each decoded element is appended here, so an
		/// empty list means no events were sent.
		/// </summary>
		private readonly System.Collections.Generic.List<SoldierEvent> _eventList = new System.Collections.Generic.List<SoldierEvent>();
		[ProtoMember(1, Name=@"eventList", DataFormat = DataFormat.Default)]
		public System.Collections.Generic.List<SoldierEvent> eventList
		{
			get { return _eventList; }
		}
		
		private IExtension extensionObject;
		IExtension IExtensible.GetExtensionObject(bool createIfMissing)
		{ return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
		
		[ProtoContract(Name=@"MsgID")]
		public enum MsgID
		{
			
			[ProtoEnum(Name=@"eMsgID", Value=800137)]
			eMsgID = 800137
		}
	}
}
