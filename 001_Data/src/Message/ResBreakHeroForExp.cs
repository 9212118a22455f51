/*
 * Returns a boolean res plus the integers AddExp, coin and token, as optional protobuf-net fields
 * 1 to 4 under message id 101116. Each member has a zero or false default, so such values are
 * omitted on write and restored by default on read.
 */
using System;
using ProtoBuf;

namespace Message
{
	[ProtoContract(Name=@"ResBreakHeroForExp")]
	[Serializable]
	public class ResBreakHeroForExp : IExtensible
	{
		public ResBreakHeroForExp() {}
		
		private bool _res = default(bool);
		/// <summary>
		/// A false res cannot be told apart from a missing res, because false is the default and is
		/// never written.
		/// </summary>
		[ProtoMember(1, IsRequired = false, Name=@"res", DataFormat = DataFormat.Default)]
		[System.ComponentModel.DefaultValue(default(bool))]
		public bool res
		{
			get { return _res; }
			set { _res = value; }
		}
		/// <summary>
		/// As with coin and token, a zero AddExp is omitted and reads back as 0. The capital A is
		/// kept in the proto name as well, so it must stay as it is for name-based mappings.
		/// </summary>
		private int _AddExp = default(int);
		[ProtoMember(2, IsRequired = false, Name=@"AddExp", DataFormat = DataFormat.TwosComplement)]
		[System.ComponentModel.DefaultValue(default(int))]
		public int AddExp
		{
			get { return _AddExp; }
			set { _AddExp = value; }
		}
		private int _coin = default(int);
		[ProtoMember(3, IsRequired = false, Name=@"coin", DataFormat = DataFormat.TwosComplement)]
		[System.ComponentModel.DefaultValue(default(int))]
		public int coin
		{
			get { return _coin; }
			set { _coin = value; }
		}
		private int _token = default(int);
		[ProtoMember(4, IsRequired = false, Name=@"token", DataFormat = DataFormat.TwosComplement)]
		[System.ComponentModel.DefaultValue(default(int))]
		public int token
		{
			get { return _token; }
			set { _token = value; }
		}
		private IExtension extensionObject;
		IExtension IExtensible.GetExtensionObject(bool createIfMissing)
		{ return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
		
		[ProtoContract(Name=@"MsgID")]
		public enum MsgID
		{
			
			[ProtoEnum(Name=@"eMsgID", Value=101116)]
			eMsgID = 101116
		}
	}
}
