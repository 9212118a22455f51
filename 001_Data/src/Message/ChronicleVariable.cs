/*
 * Protobuf-net message with one int field, heroCountLimit; ChronicleVariableNotice carries it.
 */
using System;
using ProtoBuf;

namespace Message
{
	[ProtoContract(Name=@"ChronicleVariable")]
	[Serializable]
	public class ChronicleVariable : IExtensible
	{
		public ChronicleVariable() {}
		
		/// <summary>
		/// A limit of 0 is not written, and an absent one reads as 0.
		/// </summary>
		private int _heroCountLimit = default(int);
		[ProtoMember(1, IsRequired = false, Name=@"heroCountLimit", DataFormat = DataFormat.TwosComplement)]
		[System.ComponentModel.DefaultValue(default(int))]
		public int heroCountLimit
		{
			get { return _heroCountLimit; }
			set { _heroCountLimit = value; }
		}
		private IExtension extensionObject;
		IExtension IExtensible.GetExtensionObject(bool createIfMissing)
		{ return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
	}
}
