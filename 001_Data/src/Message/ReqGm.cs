/*
 * Protobuf-net request that carries one free-form command string, numbered 100901.
 */
using System;
using ProtoBuf;

namespace Message
{
	[ProtoContract(Name=@"ReqGm")]
	[Serializable]
	public class ReqGm : IExtensible
	{
		public ReqGm() {}
		
		/// <summary>
		/// This class does no parsing or validation of the command. An empty command equals the
		/// default and is not written.
		/// </summary>
		private string _command = "";
		[ProtoMember(1, IsRequired = false, Name=@"command", DataFormat = DataFormat.Default)]
		[System.ComponentModel.DefaultValue("")]
		public string command
		{
			get { return _command; }
			set { _command = value; }
		}
		private IExtension extensionObject;
		IExtension IExtensible.GetExtensionObject(bool createIfMissing)
		{ return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
		
		[ProtoContract(Name=@"MsgID")]
		public enum MsgID
		{
			
			[ProtoEnum(Name=@"eMsgID", Value=100901)]
			eMsgID = 100901
		}
	}
}
