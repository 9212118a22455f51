using System;
using ProtoBuf;

namespace Message
{
	/// <summary>
	/// A protobuf-net request with message number 101178 that carries one SoldierType value.
	/// </summary>
	[ProtoContract(Name=@"ReqResetSoldierTechCount")]
	[Serializable]
	public class ReqResetSoldierTechCount : IExtensible
	{
		public ReqResetSoldierTechCount() {}
		
		/// <summary>
		/// Written as the enum's number. Unknow is the default, so that value sends nothing, and a
		/// reader with no field 1 gets Unknow back.
		/// </summary>
		private SoldierType _type = SoldierType.Unknow;
		[ProtoMember(1, IsRequired = false, Name=@"type", DataFormat = DataFormat.TwosComplement)]
		[System.ComponentModel.DefaultValue(SoldierType.Unknow)]
		public SoldierType type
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
			
			[ProtoEnum(Name=@"eMsgID", Value=101178)]
			eMsgID = 101178
		}
	}
}
