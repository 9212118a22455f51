/*
 * Reply contract that carries two integers, level and expTotal, at tags 1 and 2, plus extension
 * storage and a MsgID constant.
 */
using System;
using ProtoBuf;

namespace Message
{
	[ProtoContract(Name=@"ResUnionDonate")]
	[Serializable]
	public class ResUnionDonate : IExtensible
	{
		public ResUnionDonate() {}
		
		private int _level = default(int);
		[ProtoMember(1, IsRequired = false, Name=@"level", DataFormat = DataFormat.TwosComplement)]
		[System.ComponentModel.DefaultValue(default(int))]
		public int level
		{
			get { return _level; }
			set { _level = value; }
		}
		private int _expTotal = default(int);
		/// <summary>
		/// Varint like level; both are dropped from the wire when 0, so a fresh instance serializes
		/// to an empty body.
		/// </summary>
		[ProtoMember(2, IsRequired = false, Name=@"expTotal", DataFormat = DataFormat.TwosComplement)]
		[System.ComponentModel.DefaultValue(default(int))]
		public int expTotal
		{
			get { return _expTotal; }
			set { _expTotal = value; }
		}
		private IExtension extensionObject;
		IExtension IExtensible.GetExtensionObject(bool createIfMissing)
		{ return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
		
		[ProtoContract(Name=@"MsgID")]
		public enum MsgID
		{
			
			[ProtoEnum(Name=@"eMsgID", Value=101188)]
			eMsgID = 101188
		}
	}
}
