/*
 * Wire message that pairs a DataHandleType with one Troop. A nested MsgID enum holds the value
 * 800142.
 */
using System;
using ProtoBuf;

namespace Message
{
	[ProtoContract(Name=@"TroopDataNotice")]
	[Serializable]
	public class TroopDataNotice : IExtensible
	{
		public TroopDataNotice() {}
		
		/// <summary>
		/// Defaults to DataHandleType.add, matching DefaultValue, so add is never written and an
		/// absent field reads as add.
		/// </summary>
		private DataHandleType _type = DataHandleType.add;
		[ProtoMember(1, IsRequired = false, Name=@"type", DataFormat = DataFormat.TwosComplement)]
		[System.ComponentModel.DefaultValue(DataHandleType.add)]
		public DataHandleType type
		{
			get { return _type; }
			set { _type = value; }
		}
		/// <summary>
		/// Null when the sender omitted field 2, so readers must check it.
		/// </summary>
		private Troop _troop = null;
		[ProtoMember(2, IsRequired = false, Name=@"troop", DataFormat = DataFormat.Default)]
		[System.ComponentModel.DefaultValue(null)]
		public Troop troop
		{
			get { return _troop; }
			set { _troop = value; }
		}
		private IExtension extensionObject;
		IExtension IExtensible.GetExtensionObject(bool createIfMissing)
		{ return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
		
		[ProtoContract(Name=@"MsgID")]
		public enum MsgID
		{
			
			[ProtoEnum(Name=@"eMsgID", Value=800142)]
			eMsgID = 800142
		}
	}
}
