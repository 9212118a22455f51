/*
 * Carries an optional soldierType integer and an optional SoldierEventHandleType as fields 1 and
 * 2, under message id 101197.
 */
using System;
using ProtoBuf;

namespace Message
{
	[ProtoContract(Name=@"ReqUpgradeSoldier")]
	[Serializable]
	public class ReqUpgradeSoldier : IExtensible
	{
		public ReqUpgradeSoldier() {}
		
		private int _soldierType = default(int);
		[ProtoMember(1, IsRequired = false, Name=@"soldierType", DataFormat = DataFormat.TwosComplement)]
		[System.ComponentModel.DefaultValue(default(int))]
		public int soldierType
		{
			get { return _soldierType; }
			set { _soldierType = value; }
		}
		/// <summary>
		/// The default is soldierUpgra rather than the enum's zero value. So soldierUpgra is left
		/// off the wire, and a reader that sees no tag 2 gets soldierUpgra back. Changing this
		/// default on one side alone changes what an omitted field means.
		/// </summary>
		private SoldierEventHandleType _type = SoldierEventHandleType.soldierUpgra;
		[ProtoMember(2, IsRequired = false, Name=@"type", DataFormat = DataFormat.TwosComplement)]
		[System.ComponentModel.DefaultValue(SoldierEventHandleType.soldierUpgra)]
		public SoldierEventHandleType type
		{
			get { return _type; }
			set { _type = value; }
		}
		private IExtension extensionObject;
		IExtension IExtensible.GetExtensionObject(bool createIfMissing)
		{ return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
		
		[ProtoContract(Name=@"MsgID")]
		public enum MsgID
		{
			
			[ProtoEnum(Name=@"eMsgID", Value=101197)]
			eMsgID = 101197
		}
	}
}
