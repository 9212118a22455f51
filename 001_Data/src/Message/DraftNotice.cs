/*
 * Wraps a batch of DraftEvent entries under repeated tag 1, with nested MsgID constant 800120; the
 * list always exists, and merging another message into the same instance appends its events.
 */
using System;
using ProtoBuf;

namespace Message
{
	[ProtoContract(Name=@"DraftNotice")]
	[Serializable]
	public class DraftNotice : IExtensible
	{
		public DraftNotice() {}
		
		private readonly System.Collections.Generic.List<DraftEvent> _eventList = new System.Collections.Generic.List<DraftEvent>();
		[ProtoMember(1, Name=@"eventList", DataFormat = DataFormat.Default)]
		public System.Collections.Generic.List<DraftEvent> eventList
		{
			get { return _eventList; }
		}
		
		private IExtension extensionObject;
		IExtension IExtensible.GetExtensionObject(bool createIfMissing)
		{ return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
		
		[ProtoContract(Name=@"MsgID")]
		public enum MsgID
		{
			
			[ProtoEnum(Name=@"eMsgID", Value=800120)]
			eMsgID = 800120
		}
	}
}
