/*
 * Protobuf-net message for one line of a battle brief, made of an int cId, a list of
 * BriefTextParam values and an int showLevel; BriefRoundData.texts holds these.
 */
using System;
using ProtoBuf;

namespace Message
{
	[ProtoContract(Name=@"BriefItemText")]
	[Serializable]
	public class BriefItemText : IExtensible
	{
		public BriefItemText() {}
		
		private int _cId = default(int);
		[ProtoMember(1, IsRequired = false, Name=@"cId", DataFormat = DataFormat.TwosComplement)]
		[System.ComponentModel.DefaultValue(default(int))]
		public int cId
		{
			get { return _cId; }
			set { _cId = value; }
		}
		/// <summary>
		/// The parameters keep their wire order in the list; with none, the list stays empty and is
		/// never null.
		/// </summary>
		private readonly System.Collections.Generic.List<BriefTextParam> _param = new System.Collections.Generic.List<BriefTextParam>();
		[ProtoMember(2, Name=@"param", DataFormat = DataFormat.Default)]
		public System.Collections.Generic.List<BriefTextParam> param
		{
			get { return _param; }
		}
		
		private int _showLevel = default(int);
		[ProtoMember(3, IsRequired = false, Name=@"showLevel", DataFormat = DataFormat.TwosComplement)]
		[System.ComponentModel.DefaultValue(default(int))]
		public int showLevel
		{
			get { return _showLevel; }
			set { _showLevel = value; }
		}
		private IExtension extensionObject;
		IExtension IExtensible.GetExtensionObject(bool createIfMissing)
		{ return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
	}
}
