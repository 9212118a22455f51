/*
 * Wire message that carries one SoldierData under field 1. A nested MsgID enum holds the single
 * value 800138.
 */
using System;
using ProtoBuf;

namespace Message
{
	[ProtoContract(Name=@"SoldierNotice")]
	[Serializable]
	public class SoldierNotice : IExtensible
	{
		public SoldierNotice() {}
		
		/// <summary>
		/// Stays null when the sender omits the field, so a reader must null-check before using it.
		/// </summary>
		private SoldierData _soldier = null;
		[ProtoMember(1, IsRequired = false, Name=@"soldier", DataFormat = DataFormat.Default)]
		[System.ComponentModel.DefaultValue(null)]
		public SoldierData soldier
		{
			get { return _soldier; }
			set { _soldier = value; }
		}
		private IExtension extensionObject;
		IExtension IExtensible.GetExtensionObject(bool createIfMissing)
		{ return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
		
		[ProtoContract(Name=@"MsgID")]
		public enum MsgID
		{
			
			[ProtoEnum(Name=@"eMsgID", Value=800138)]
			eMsgID = 800138
		}
	}
}
