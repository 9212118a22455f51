/*
 * Contract that bundles four integers (soldierDraftResource, type, soldierSiege,
 * soldierMarchSpeed) and one float, soldierDraftTime, with extension storage and no MsgID
 * constant. Each field is optional and omitted when it equals 0, so a receiver reads 0 for any
 * value not sent.
 */
using System;
using ProtoBuf;

namespace Message
{
	[ProtoContract(Name=@"SoldierBuff")]
	[Serializable]
	public class SoldierBuff : IExtensible
	{
		public SoldierBuff() {}
		
		private int _soldierDraftResource = default(int);
		[ProtoMember(1, IsRequired = false, Name=@"soldierDraftResource", DataFormat = DataFormat.TwosComplement)]
		[System.ComponentModel.DefaultValue(default(int))]
		public int soldierDraftResource
		{
			get { return _soldierDraftResource; }
			set { _soldierDraftResource = value; }
		}
		private float _soldierDraftTime = default(float);
		/// <summary>
		/// FixedSize writes the float as four raw bytes under the fixed32 wire type, so every
		/// non-zero value costs the same size whatever its magnitude.
		/// </summary>
		[ProtoMember(2, IsRequired = false, Name=@"soldierDraftTime", DataFormat = DataFormat.FixedSize)]
		[System.ComponentModel.DefaultValue(default(float))]
		public float soldierDraftTime
		{
			get { return _soldierDraftTime; }
			set { _soldierDraftTime = value; }
		}
		private int _type = default(int);
		/// <summary>
		/// The integer fields are varints under TwosComplement, so negative values take ten bytes;
		/// 0 is skipped like the other fields.
		/// </summary>
		[ProtoMember(3, IsRequired = false, Name=@"type", DataFormat = DataFormat.TwosComplement)]
		[System.ComponentModel.DefaultValue(default(int))]
		public int type
		{
			get { return _type; }
			set { _type = value; }
		}
		private int _soldierSiege = default(int);
		[ProtoMember(4, IsRequired = false, Name=@"soldierSiege", DataFormat = DataFormat.TwosComplement)]
		[System.ComponentModel.DefaultValue(default(int))]
		public int soldierSiege
		{
			get { return _soldierSiege; }
			set { _soldierSiege = value; }
		}
		private int _soldierMarchSpeed = default(int);
		[ProtoMember(5, IsRequired = false, Name=@"soldierMarchSpeed", DataFormat = DataFormat.TwosComplement)]
		[System.ComponentModel.DefaultValue(default(int))]
		public int soldierMarchSpeed
		{
			get { return _soldierMarchSpeed; }
			set { _soldierMarchSpeed = value; }
		}
		private IExtension extensionObject;
		IExtension IExtensible.GetExtensionObject(bool createIfMissing)
		{ return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
	}
}
