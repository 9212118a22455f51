/*
 * Protobuf-net message for one army entry with two int fields, uid and troopid; City.armyList
 * holds these.
 */
using System;
using ProtoBuf;

namespace Message
{
	[ProtoContract(Name=@"Army")]
	[Serializable]
	public class Army : IExtensible
	{
		public Army() {}
		
		/// <summary>
		/// Both fields default to 0 and are not written when 0, so a zero value and an absent one
		/// read back the same.
		/// </summary>
		private int _uid = default(int);
		[ProtoMember(1, IsRequired = false, Name=@"uid", DataFormat = DataFormat.TwosComplement)]
		[System.ComponentModel.DefaultValue(default(int))]
		public int uid
		{
			get { return _uid; }
			set { _uid = value; }
		}
		private int _troopid = default(int);
		[ProtoMember(2, IsRequired = false, Name=@"troopid", DataFormat = DataFormat.TwosComplement)]
		[System.ComponentModel.DefaultValue(default(int))]
		public int troopid
		{
			get { return _troopid; }
			set { _troopid = value; }
		}
		private IExtension extensionObject;
		IExtension IExtensible.GetExtensionObject(bool createIfMissing)
		{ return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
	}
}
