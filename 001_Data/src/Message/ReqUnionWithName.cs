/*
 * Sends one optional unionName string as protobuf field 1, under message id 101195.
 */
using System;
using ProtoBuf;

namespace Message
{
	[ProtoContract(Name=@"ReqUnionWithName")]
	[Serializable]
	public class ReqUnionWithName : IExtensible
	{
		public ReqUnionWithName() {}
		
		/// <summary>
		/// The empty string is the declared default, so "" is not written and a missing field reads
		/// back as "". Strings go on the wire as UTF-8.
		/// </summary>
		private string _unionName = "";
		[ProtoMember(1, IsRequired = false, Name=@"unionName", DataFormat = DataFormat.Default)]
		[System.ComponentModel.DefaultValue("")]
		public string unionName
		{
			get { return _unionName; }
			set { _unionName = value; }
		}
		private IExtension extensionObject;
		IExtension IExtensible.GetExtensionObject(bool createIfMissing)
		{ return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
		
		[ProtoContract(Name=@"MsgID")]
		public enum MsgID
		{
			
			[ProtoEnum(Name=@"eMsgID", Value=101195)]
			eMsgID = 101195
		}
	}
}
