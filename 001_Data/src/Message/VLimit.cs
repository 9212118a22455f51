/*
 * Two optional ints, value and limit, carried as protobuf fields 1 and 2. Both default to 0, so an
 * instance with both at 0 encodes to zero bytes and decodes back to the same pair.
 */
using System;
using ProtoBuf;

namespace Message
{
	[ProtoContract(Name=@"VLimit")]
	[Serializable]
	public class VLimit : IExtensible
	{
		public VLimit() {}
		
		private int _value = default(int);
		[ProtoMember(1, IsRequired = false, Name=@"value", DataFormat = DataFormat.TwosComplement)]
		[System.ComponentModel.DefaultValue(default(int))]
		public int value
		{
			get { return _value; }
			set { _value = value; }
		}
		/// <summary>
		/// The type does not check value against limit; any pair of ints is kept and sent exactly
		/// as set.
		/// </summary>
		private int _limit = default(int);
		[ProtoMember(2, IsRequired = false, Name=@"limit", DataFormat = DataFormat.TwosComplement)]
		[System.ComponentModel.DefaultValue(default(int))]
		public int limit
		{
			get { return _limit; }
			set { _limit = value; }
		}
		private IExtension extensionObject;
		IExtension IExtensible.GetExtensionObject(bool createIfMissing)
		{ return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
	}
}
