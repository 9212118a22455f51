/*
 * Protobuf-net message holding a brief as an ordered list of BriefRoundData rounds; an empty brief
 * writes no bytes for the list.
 */
using System;
using ProtoBuf;

namespace Message
{
	[ProtoContract(Name=@"BattleBrief")]
	[Serializable]
	public class BattleBrief : IExtensible
	{
		public BattleBrief() {}
		
		private readonly System.Collections.Generic.List<BriefRoundData> _brief = new System.Collections.Generic.List<BriefRoundData>();
		[ProtoMember(1, Name=@"brief", DataFormat = DataFormat.Default)]
		public System.Collections.Generic.List<BriefRoundData> brief
		{
			get { return _brief; }
		}
		
		private IExtension extensionObject;
		IExtension IExtensible.GetExtensionObject(bool createIfMissing)
		{ return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
	}
}
