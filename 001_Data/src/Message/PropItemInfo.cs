/*
 * Pairs an item id with a num as a two-field protobuf message.
 */
using System;
using ProtoBuf;

namespace Message
{
	[ProtoContract(Name=@"PropItemInfo")]
	[Serializable]
	public class PropItemInfo : IExtensible
	{
		public PropItemInfo() {}
		
		/// <summary>
		/// Both fields are ints left off the wire when 0, so an entry with id 0 and num 0
		/// serializes to no bytes at all.
		/// </summary>
		private int _id = default(int);
		[ProtoMember(1, IsRequired = false, Name=@"id", DataFormat = DataFormat.TwosComplement)]
		[System.ComponentModel.DefaultValue(default(int))]
		public int id
		{
			get { return _id; }
			set { _id = value; }
		}
		private int _num = default(int);
		[ProtoMember(2, IsRequired = false, Name=@"num", DataFormat = DataFormat.TwosComplement)]
		[System.ComponentModel.DefaultValue(default(int))]
		public int num
		{
			get { return _num; }
			set { _num = value; }
		}
		private IExtension extensionObject;
		IExtension IExtensible.GetExtensionObject(bool createIfMissing)
		{ return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
	}
}
