/*
 * Reply contract that carries one integer, waitNum, at tag 1, with extension storage and a nested
 * MsgID constant.
 */
using System;
using ProtoBuf;

namespace Message
{
	[ProtoContract(Name=@"ResQueue")]
	[Serializable]
	public class ResQueue : IExtensible
	{
		public ResQueue() {}
		
		private int _waitNum = default(int);
		/// <summary>
		/// Encoded as a varint; a value of 0 is omitted, and a negative value would cost ten bytes
		/// under TwosComplement.
		/// </summary>
		[ProtoMember(1, IsRequired = false, Name=@"waitNum", DataFormat = DataFormat.TwosComplement)]
		[System.ComponentModel.DefaultValue(default(int))]
		public int waitNum
		{
			get { return _waitNum; }
			set { _waitNum = value; }
		}
		private IExtension extensionObject;
		IExtension IExtensible.GetExtensionObject(bool createIfMissing)
		{ return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
		
		[ProtoContract(Name=@"MsgID")]
		public enum MsgID
		{
			
			[ProtoEnum(Name=@"eMsgID", Value=101123)]
			eMsgID = 101123
		}
	}
}
