/*
 * Wraps a batch of CityBuildEvent entries under repeated tag 1, with a nested MsgID constant,
 * 800116, that differs from every other notice's constant here.
 */
using System;
using ProtoBuf;

namespace Message
{
	[ProtoContract(Name=@"CityBuildTechNotice")]
	[Serializable]
	public class CityBuildTechNotice : IExtensible
	{
		public CityBuildTechNotice() {}
		
		/// <summary>
		/// Never null; merging a second message into the same instance adds to the earlier events
		/// rather than replacing them.
		/// </summary>
		private readonly System.Collections.Generic.List<CityBuildEvent> _eventList = new System.Collections.Generic.List<CityBuildEvent>();
		[ProtoMember(1, Name=@"eventList", DataFormat = DataFormat.Default)]
		public System.Collections.Generic.List<CityBuildEvent> eventList
		{
			get { return _eventList; }
		}
		
		private IExtension extensionObject;
		IExtension IExtensible.GetExtensionObject(bool createIfMissing)
		{ return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
		
		[ProtoContract(Name=@"MsgID")]
		public enum MsgID
		{
			
			[ProtoEnum(Name=@"eMsgID", Value=800116)]
			eMsgID = 800116
		}
	}
}
