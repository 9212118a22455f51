/*
 * Wire message that carries a list of SoldierBuff entries under field 1. A nested MsgID enum holds
 * one fixed value.
 */
using System;
using ProtoBuf;

namespace Message
{
	[ProtoContract(Name=@"SoldierBuffNotice")]
	[Serializable]
	public class SoldierBuffNotice : IExtensible
	{
		public SoldierBuffNotice() {}
		
		/// <summary>
		/// The list is created once and has no setter, so deserialization appends into this list
		/// rather than replacing it.
		/// </summary>
		private readonly System.Collections.Generic.List<SoldierBuff> _soldierBuff = new System.Collections.Generic.List<SoldierBuff>();
		[ProtoMember(1, Name=@"soldierBuff", DataFormat = DataFormat.Default)]
		public System.Collections.Generic.List<SoldierBuff> soldierBuff
		{
			get { return _soldierBuff; }
		}
		
		private IExtension extensionObject;
		IExtension IExtensible.GetExtensionObject(bool createIfMissing)
		{ return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
		
		[ProtoContract(Name=@"MsgID")]
		public enum MsgID
		{
			
			[ProtoEnum(Name=@"eMsgID", Value=800136)]
			eMsgID = 800136
		}
	}
}
