/*
 * Protobuf-net notice, id 800113, wrapping a single optional AutoFjStatus message.
 */
using System;
using ProtoBuf;

namespace Message
{
	[ProtoContract(Name=@"AutoFjStatusNotice")]
	[Serializable]
	public class AutoFjStatusNotice : IExtensible
	{
		public AutoFjStatusNotice() {}
		
		/// <summary>
		/// The status reads as null when the field is absent, so a handler must check it before
		/// use.
		/// </summary>
		private AutoFjStatus _autoFjStatus = null;
		[ProtoMember(1, IsRequired = false, Name=@"autoFjStatus", DataFormat = DataFormat.Default)]
		[System.ComponentModel.DefaultValue(null)]
		public AutoFjStatus autoFjStatus
		{
			get { return _autoFjStatus; }
			set { _autoFjStatus = value; }
		}
		private IExtension extensionObject;
		IExtension IExtensible.GetExtensionObject(bool createIfMissing)
		{ return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
		
		[ProtoContract(Name=@"MsgID")]
		public enum MsgID
		{
			
			[ProtoEnum(Name=@"eMsgID", Value=800113)]
			eMsgID = 800113
		}
	}
}
