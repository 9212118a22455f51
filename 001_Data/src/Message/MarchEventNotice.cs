/*
 * Sends a list of MarchEvent entries as one protobuf-net notice with its own nested MsgID
 * constant.
 */
using System;
using ProtoBuf;

namespace Message
{
	[ProtoContract(Name=@"MarchEventNotice")]
	[Serializable]
	public class MarchEventNotice : IExtensible
	{
		public MarchEventNotice() {}
		
		/// <summary>
		/// Each march event is one repeated tag-1 entry. Merging into an existing notice appends to
		/// eventList instead of replacing it.
		/// </summary>
		private readonly System.Collections.Generic.List<MarchEvent> _eventList = new System.Collections.Generic.List<MarchEvent>();
		[ProtoMember(1, Name=@"eventList", DataFormat = DataFormat.Default)]
		public System.Collections.Generic.List<MarchEvent> eventList
		{
			get { return _eventList; }
		}
		
		private IExtension extensionObject;
		IExtension IExtensible.GetExtensionObject(bool createIfMissing)
		{ return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
		
		[ProtoContract(Name=@"MsgID")]
		public enum MsgID
		{
			
			[ProtoEnum(Name=@"eMsgID", Value=800126)]
			eMsgID = 800126
		}
	}
}
