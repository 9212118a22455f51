/*
 * Protobuf-net notice, id 800115, wrapping one optional ChronicleVariable.
 */
using System;
using ProtoBuf;

namespace Message
{
	[ProtoContract(Name=@"ChronicleVariableNotice")]
	[Serializable]
	public class ChronicleVariableNotice : IExtensible
	{
		public ChronicleVariableNotice() {}
		
		/// <summary>
		/// The variable reads as null when the field is absent, so a handler must check it before
		/// reading heroCountLimit.
		/// </summary>
		private ChronicleVariable _variable = null;
		[ProtoMember(1, IsRequired = false, Name=@"variable", DataFormat = DataFormat.Default)]
		[System.ComponentModel.DefaultValue(null)]
		public ChronicleVariable variable
		{
			get { return _variable; }
			set { _variable = value; }
		}
		private IExtension extensionObject;
		IExtension IExtensible.GetExtensionObject(bool createIfMissing)
		{ return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
		
		[ProtoContract(Name=@"MsgID")]
		public enum MsgID
		{
			
			[ProtoEnum(Name=@"eMsgID", Value=800115)]
			eMsgID = 800115
		}
	}
}
