/*
 * One reward entry of a recharge activity. awardId, limitNum and status are optional ints on tags
 * 1 to 3, and tag 4 is a repeated PropItemInfo list. The ints default to 0 and are left out at 0.
 * props is read-only, starts empty and is appended to on decode.
 */
using System;
using ProtoBuf;

namespace Message
{
	[ProtoContract(Name=@"rechargeActAwardData")]
	[Serializable]
	public class rechargeActAwardData : IExtensible
	{
		public rechargeActAwardData() {}
		
		private int _awardId = default(int);
		[ProtoMember(1, IsRequired = false, Name=@"awardId", DataFormat = DataFormat.TwosComplement)]
		[System.ComponentModel.DefaultValue(default(int))]
		public int awardId
		{
			get { return _awardId; }
			set { _awardId = value; }
		}
		private int _limitNum = default(int);
		[ProtoMember(2, IsRequired = false, Name=@"limitNum", DataFormat = DataFormat.TwosComplement)]
		[System.ComponentModel.DefaultValue(default(int))]
		public int limitNum
		{
			get { return _limitNum; }
			set { _limitNum = value; }
		}
		/// <summary>
		/// status is a plain int with no enum, so this class does not fix its allowed values.
		/// </summary>
		private int _status = default(int);
		[ProtoMember(3, IsRequired = false, Name=@"status", DataFormat = DataFormat.TwosComplement)]
		[System.ComponentModel.DefaultValue(default(int))]
		public int status
		{
			get { return _status; }
			set { _status = value; }
		}
		private readonly System.Collections.Generic.List<PropItemInfo> _props = new System.Collections.Generic.List<PropItemInfo>();
		[ProtoMember(4, Name=@"props", DataFormat = DataFormat.Default)]
		public System.Collections.Generic.List<PropItemInfo> props
		{
			get { return _props; }
		}
		
		private IExtension extensionObject;
		IExtension IExtensible.GetExtensionObject(bool createIfMissing)
		{ return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
	}
}
