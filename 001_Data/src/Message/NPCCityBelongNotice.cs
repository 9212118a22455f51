/*
 * Carries a list of NPCBelongInfo entries as one notice, tagged with the number 800129 in its
 * nested MsgID enum.
 */
using System;
using ProtoBuf;

namespace Message
{
	[ProtoContract(Name=@"NPCCityBelongNotice")]
	[Serializable]
	public class NPCCityBelongNotice : IExtensible
	{
		public NPCCityBelongNotice() {}
		
		/// <summary>
		/// Each entry is a length-delimited sub-message under field 1. An empty list writes
		/// nothing.
		/// </summary>
		private readonly System.Collections.Generic.List<NPCBelongInfo> _NPCBelongInfo = new System.Collections.Generic.List<NPCBelongInfo>();
		[ProtoMember(1, Name=@"NPCBelongInfo", DataFormat = DataFormat.Default)]
		public System.Collections.Generic.List<NPCBelongInfo> NPCBelongInfo
		{
			get { return _NPCBelongInfo; }
		}
		
		private IExtension extensionObject;
		IExtension IExtensible.GetExtensionObject(bool createIfMissing)
		{ return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
		
		[ProtoContract(Name=@"MsgID")]
		public enum MsgID
		{
			
			[ProtoEnum(Name=@"eMsgID", Value=800129)]
			eMsgID = 800129
		}
	}
}
