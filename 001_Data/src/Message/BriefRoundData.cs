/*
 * Protobuf-net message for one round of a battle brief, pairing an int index with its list of
 * BriefItemText lines.
 */
using System;
using ProtoBuf;

namespace Message
{
	[ProtoContract(Name=@"BriefRoundData")]
	[Serializable]
	public class BriefRoundData : IExtensible
	{
		public BriefRoundData() {}
		
		/// <summary>
		/// An index of 0 is not written and reads back as 0, the same as an absent field.
		/// </summary>
		private int _index = default(int);
		[ProtoMember(1, IsRequired = false, Name=@"index", DataFormat = DataFormat.TwosComplement)]
		[System.ComponentModel.DefaultValue(default(int))]
		public int index
		{
			get { return _index; }
			set { _index = value; }
		}
		private readonly System.Collections.Generic.List<BriefItemText> _texts = new System.Collections.Generic.List<BriefItemText>();
		[ProtoMember(2, Name=@"texts", DataFormat = DataFormat.Default)]
		public System.Collections.Generic.List<BriefItemText> texts
		{
			get { return _texts; }
		}
		
		private IExtension extensionObject;
		IExtension IExtensible.GetExtensionObject(bool createIfMissing)
		{ return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
	}
}
