/*
 * Protobuf-net request that carries a single result string, numbered 114104.
 */
using System;
using ProtoBuf;

namespace Message
{
	[ProtoContract(Name=@"ReqDeliverGoodsFB")]
	[Serializable]
	public class ReqDeliverGoodsFB : IExtensible
	{
		public ReqDeliverGoodsFB() {}
		
		/// <summary>
		/// Defaults to an empty string, which is not written. A non-empty result goes out as a
		/// length-prefixed UTF-8 field 1.
		/// </summary>
		private string _result = "";
		[ProtoMember(1, IsRequired = false, Name=@"result", DataFormat = DataFormat.Default)]
		[System.ComponentModel.DefaultValue("")]
		public string result
		{
			get { return _result; }
			set { _result = value; }
		}
		private IExtension extensionObject;
		IExtension IExtensible.GetExtensionObject(bool createIfMissing)
		{ return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
		
		[ProtoContract(Name=@"MsgID")]
		public enum MsgID
		{
			
			[ProtoEnum(Name=@"eMsgID", Value=114104)]
			eMsgID = 114104
		}
	}
}
