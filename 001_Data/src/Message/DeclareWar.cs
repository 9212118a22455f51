/*
 * Carries one flag under tag 1; false is the default and is not written, so a message with
 * isDeclareWar false encodes to no bytes and reads back false.
 */
using System;
using ProtoBuf;

namespace Message
{
	[ProtoContract(Name=@"DeclareWar")]
	[Serializable]
	public class DeclareWar : IExtensible
	{
		public DeclareWar() {}
		
		private bool _isDeclareWar = default(bool);
		[ProtoMember(1, IsRequired = false, Name=@"isDeclareWar", DataFormat = DataFormat.Default)]
		[System.ComponentModel.DefaultValue(default(bool))]
		public bool isDeclareWar
		{
			get { return _isDeclareWar; }
			set { _isDeclareWar = value; }
		}
		private IExtension extensionObject;
		IExtension IExtensible.GetExtensionObject(bool createIfMissing)
		{ return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
	}
}
