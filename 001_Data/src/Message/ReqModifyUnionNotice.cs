using System;
using ProtoBuf;

namespace Message
{
	/// <summary>
	/// A protobuf-net request with message number 800146 that carries one notice string.
	/// </summary>
	[ProtoContract(Name=@"ReqModifyUnionNotice")]
	[Serializable]
	public class ReqModifyUnionNotice : IExtensible
	{
		public ReqModifyUnionNotice() {}
		
		/// <summary>
		/// An empty notice equals the default and is not written, so it arrives the same as an
		/// absent field.
		/// </summary>
		private string _notice = "";
		[ProtoMember(1, IsRequired = false, Name=@"notice", DataFormat = DataFormat.Default)]
		[System.ComponentModel.DefaultValue("")]
		public string notice
		{
			get { return _notice; }
			set { _notice = value; }
		}
		private IExtension extensionObject;
		IExtension IExtensible.GetExtensionObject(bool createIfMissing)
		{ return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
		
		[ProtoContract(Name=@"MsgID")]
		public enum MsgID
		{
			
			[ProtoEnum(Name=@"eMsgID", Value=800146)]
			eMsgID = 800146
		}
	}
}
