/*
 * Pairs an item id with a count under tags 1 and 2, both plain ints defaulting to zero, so a zero
 * count is omitted and reads back as zero.
 */
using System;
using ProtoBuf;

namespace Message
{
	[ProtoContract(Name=@"GameItem")]
	[Serializable]
	public class GameItem : IExtensible
	{
		public GameItem() {}
		
		private int _id = default(int);
		[ProtoMember(1, IsRequired = false, Name=@"id", DataFormat = DataFormat.TwosComplement)]
		[System.ComponentModel.DefaultValue(default(int))]
		public int id
		{
			get { return _id; }
			set { _id = value; }
		}
		/// <summary>
		/// No range check; a negative count is kept as given and takes ten bytes as a sign-extended
		/// varint.
		/// </summary>
		private int _count = default(int);
		[ProtoMember(2, IsRequired = false, Name=@"count", DataFormat = DataFormat.TwosComplement)]
		[System.ComponentModel.DefaultValue(default(int))]
		public int count
		{
			get { return _count; }
			set { _count = value; }
		}
		private IExtension extensionObject;
		IExtension IExtensible.GetExtensionObject(bool createIfMissing)
		{ return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
	}
}
