using System;
using ProtoBuf;

namespace Message
{
	/// <summary>
	/// A protobuf-net request with message number 101121 that carries a 64-bit role id and a token
	/// string. Either field is left out while it is 0 or empty.
	/// </summary>
	[ProtoContract(Name=@"ReqReconnect")]
	[Serializable]
	public class ReqReconnect : IExtensible
	{
		public ReqReconnect() {}
		
		private long _roleId = default(long);
		[ProtoMember(1, IsRequired = false, Name=@"roleId", DataFormat = DataFormat.TwosComplement)]
		[System.ComponentModel.DefaultValue(default(long))]
		public long roleId
		{
			get { return _roleId; }
			set { _roleId = value; }
		}
		/// <summary>
		/// Starts as an empty string, so a reader never sees null. An empty token is not sent.
		/// </summary>
		private string _token = "";
		[ProtoMember(2, IsRequired = false, Name=@"token", DataFormat = DataFormat.Default)]
		[System.ComponentModel.DefaultValue("")]
		public string token
		{
			get { return _token; }
			set { _token = value; }
		}
		private IExtension extensionObject;
		IExtension IExtensible.GetExtensionObject(bool createIfMissing)
		{ return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
		
		[ProtoContract(Name=@"MsgID")]
		public enum MsgID
		{
			
			[ProtoEnum(Name=@"eMsgID", Value=101121)]
			eMsgID = 101121
		}
	}
}
