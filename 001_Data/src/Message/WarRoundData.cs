/*
 * Wraps a single repeated protobuf field of WarSkill entries. The list is read-only, starts empty
 * and is appended to on decode, so a message with no skills encodes to zero bytes.
 */
using System;
using ProtoBuf;

namespace Message
{
	[ProtoContract(Name=@"WarRoundData")]
	[Serializable]
	public class WarRoundData : IExtensible
	{
		public WarRoundData() {}
		
		private readonly System.Collections.Generic.List<WarSkill> _skills = new System.Collections.Generic.List<WarSkill>();
		[ProtoMember(1, Name=@"skills", DataFormat = DataFormat.Default)]
		public System.Collections.Generic.List<WarSkill> skills
		{
			get { return _skills; }
		}
		
		private IExtension extensionObject;
		IExtension IExtensible.GetExtensionObject(bool createIfMissing)
		{ return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
	}
}
