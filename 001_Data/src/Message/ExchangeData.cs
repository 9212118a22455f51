/*
 * Pairs an integer amount with an EnumResourceType under tags 1 and 2; both defaults, 0 and steel,
 * are dropped on write.
 */
using System;
using ProtoBuf;

namespace Message
{
	[ProtoContract(Name=@"ExchangeData")]
	[Serializable]
	public class ExchangeData : IExtensible
	{
		public ExchangeData() {}
		
		private int _num = default(int);
		[ProtoMember(1, IsRequired = false, Name=@"num", DataFormat = DataFormat.TwosComplement)]
		[System.ComponentModel.DefaultValue(default(int))]
		public int num
		{
			get { return _num; }
			set { _num = value; }
		}
		/// <summary>
		/// Because steel is the default, a steel exchange carries no tag 2 on the wire; a reader
		/// still gets steel, since the field starts at steel.
		/// </summary>
		private EnumResourceType _type = EnumResourceType.steel;
		[ProtoMember(2, IsRequired = false, Name=@"type", DataFormat = DataFormat.TwosComplement)]
		[System.ComponentModel.DefaultValue(EnumResourceType.steel)]
		public EnumResourceType type
		{
			get { return _type; }
			set { _type = value; }
		}
		private IExtension extensionObject;
		IExtension IExtensible.GetExtensionObject(bool createIfMissing)
		{ return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
	}
}
