/*
 * Protobuf-net request message that carries a user id and a cancel flag, numbered 101140 in its
 * nested MsgID enum. Both fields are optional on the wire and are left out of the bytes whenever
 * they equal their declared defaults.
 */
using System;
using ProtoBuf;

namespace Message
{
	[ProtoContract(Name=@"ReqAbdicate")]
	[Serializable]
	public class ReqAbdicate : IExtensible
	{
		public ReqAbdicate() {}
		
		private long _userId = default(long);
		[ProtoMember(1, IsRequired = false, Name=@"userId", DataFormat = DataFormat.TwosComplement)]
		[System.ComponentModel.DefaultValue(default(long))]
		public long userId
		{
			get { return _userId; }
			set { _userId = value; }
		}
		/// <summary>
		/// False is the default, so a request with isCancel never set and one with isCancel set to
		/// false serialize to identical bytes.
		/// </summary>
		private bool _isCancel = default(bool);
		[ProtoMember(2, IsRequired = false, Name=@"isCancel", DataFormat = DataFormat.Default)]
		[System.ComponentModel.DefaultValue(default(bool))]
		public bool isCancel
		{
			get { return _isCancel; }
			set { _isCancel = value; }
		}
		private IExtension extensionObject;
		IExtension IExtensible.GetExtensionObject(bool createIfMissing)
		{ return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
		
		[ProtoContract(Name=@"MsgID")]
		public enum MsgID
		{
			
			[ProtoEnum(Name=@"eMsgID", Value=101140)]
			eMsgID = 101140
		}
	}
}
