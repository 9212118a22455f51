/*
 * Reply contract that wraps one optional RoleBuff sub-message at tag 1, plus extension storage and
 * a MsgID constant.
 */
using System;
using ProtoBuf;

namespace Message
{
	[ProtoContract(Name=@"ResRoleBuff")]
	[Serializable]
	public class ResRoleBuff : IExtensible
	{
		public ResRoleBuff() {}
		
		private RoleBuff _roleBuff = null;
		/// <summary>
		/// Stays null when the sender leaves tag 1 out, since a null value is not serialized.
		/// </summary>
		[ProtoMember(1, IsRequired = false, Name=@"roleBuff", DataFormat = DataFormat.Default)]
		[System.ComponentModel.DefaultValue(null)]
		public RoleBuff roleBuff
		{
			get { return _roleBuff; }
			set { _roleBuff = value; }
		}
		private IExtension extensionObject;
		IExtension IExtensible.GetExtensionObject(bool createIfMissing)
		{ return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
		
		[ProtoContract(Name=@"MsgID")]
		public enum MsgID
		{
			
			[ProtoEnum(Name=@"eMsgID", Value=101139)]
			eMsgID = 101139
		}
	}
}
