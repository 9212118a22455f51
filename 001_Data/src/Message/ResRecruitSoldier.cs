/*
 * Reply contract that mixes three integer scalars (res, cityId, reserveRemain), an optional Troop
 * sub-message and a repeated Hero list. Scalars equal to 0 and a null troop are left out when
 * written, so a receiver cannot tell an explicit 0 from an absent field. The heros list is created
 * empty and filled in place during decoding.
 */
using System;
using ProtoBuf;

namespace Message
{
	[ProtoContract(Name=@"ResRecruitSoldier")]
	[Serializable]
	public class ResRecruitSoldier : IExtensible
	{
		public ResRecruitSoldier() {}
		
		private int _res = default(int);
		[ProtoMember(1, IsRequired = false, Name=@"res", DataFormat = DataFormat.TwosComplement)]
		[System.ComponentModel.DefaultValue(default(int))]
		public int res
		{
			get { return _res; }
			set { _res = value; }
		}
		private int _cityId = default(int);
		[ProtoMember(2, IsRequired = false, Name=@"cityId", DataFormat = DataFormat.TwosComplement)]
		[System.ComponentModel.DefaultValue(default(int))]
		public int cityId
		{
			get { return _cityId; }
			set { _cityId = value; }
		}
		private int _reserveRemain = default(int);
		[ProtoMember(3, IsRequired = false, Name=@"reserveRemain", DataFormat = DataFormat.TwosComplement)]
		[System.ComponentModel.DefaultValue(default(int))]
		public int reserveRemain
		{
			get { return _reserveRemain; }
			set { _reserveRemain = value; }
		}
		private Troop _troop = null;
		/// <summary>
		/// Null unless the sender includes tag 4; test troop for null before using it.
		/// </summary>
		[ProtoMember(4, IsRequired = false, Name=@"troop", DataFormat = DataFormat.Default)]
		[System.ComponentModel.DefaultValue(null)]
		public Troop troop
		{
			get { return _troop; }
			set { _troop = value; }
		}
		private readonly System.Collections.Generic.List<Hero> _heros = new System.Collections.Generic.List<Hero>();
		/// <summary>
		/// Read-only list; deserializing into an existing instance appends to its contents instead
		/// of clearing them.
		/// </summary>
		[ProtoMember(5, Name=@"heros", DataFormat = DataFormat.Default)]
		public System.Collections.Generic.List<Hero> heros
		{
			get { return _heros; }
		}
		
		private IExtension extensionObject;
		IExtension IExtensible.GetExtensionObject(bool createIfMissing)
		{ return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
		
		[ProtoContract(Name=@"MsgID")]
		public enum MsgID
		{
			
			[ProtoEnum(Name=@"eMsgID", Value=101175)]
			eMsgID = 101175
		}
	}
}
