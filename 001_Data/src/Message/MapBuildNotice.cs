/*
 * Carries a list of MapBuildEvent entries as one protobuf-net notice with its own nested MsgID
 * constant.
 */
using System;
using ProtoBuf;

namespace Message
{
	[ProtoContract(Name=@"MapBuildNotice")]
	[Serializable]
	public class MapBuildNotice : IExtensible
	{
		public MapBuildNotice() {}
		
		/// <summary>
		/// Each event is written as a separate tag-1 entry in list order. An empty list writes no
		/// bytes.
		/// </summary>
		private readonly System.Collections.Generic.List<MapBuildEvent> _eventList = new System.Collections.Generic.List<MapBuildEvent>();
		[ProtoMember(1, Name=@"eventList", DataFormat = DataFormat.Default)]
		public System.Collections.Generic.List<MapBuildEvent> eventList
		{
			get { return _eventList; }
		}
		
		private IExtension extensionObject;
		IExtension IExtensible.GetExtensionObject(bool createIfMissing)
		{ return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
		
		[ProtoContract(Name=@"MsgID")]
		public enum MsgID
		{
			
			[ProtoEnum(Name=@"eMsgID", Value=800123)]
			eMsgID = 800123
		}
	}
}
