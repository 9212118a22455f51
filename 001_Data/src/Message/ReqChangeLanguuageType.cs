/*
 * Request carrying one optional string named type, paired with the number 101115 by the nested
 * enum.
 */
using System;
using ProtoBuf;

namespace Message
{
	[ProtoContract(Name=@"ReqChangeLanguuageType")]
	[Serializable]
	public class ReqChangeLanguuageType : IExtensible
	{
		public ReqChangeLanguuageType() {}
		
		/// <summary>
		/// Starting at string.Empty to match DefaultValue("") means an empty type is not written at
		/// all and an absent tag decodes back as empty rather than null.
		/// </summary>
		private string _type = string.Empty;
		[global::ProtoBuf.ProtoMember(1, IsRequired = false, Name=@"type", DataFormat = global::ProtoBuf.DataFormat.Default)]
		[global::System.ComponentModel.DefaultValue("")]
		public string type
		{
			get { return _type; }
			set { _type = value; }
		}
		private IExtension extensionObject;
		IExtension IExtensible.GetExtensionObject(bool createIfMissing)
		{ return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
		
	  [ProtoContract(Name=@"MsgID")]
		public enum MsgID
		{
			
			[ProtoEnum(Name=@"eMsgID", Value=101115)]
			eMsgID = 101115
		}
	}
}
