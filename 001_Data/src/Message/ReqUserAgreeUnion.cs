/*
 * Carries an optional unionId and an optional isAgree flag as protobuf-net fields 1 and 2, under
 * message id 101198.
 */
using System;
using ProtoBuf;

namespace Message
{
	[ProtoContract(Name=@"ReqUserAgreeUnion")]
	[Serializable]
	public class ReqUserAgreeUnion : IExtensible
	{
		public ReqUserAgreeUnion() {}
		
		private long _unionId = default(long);
		[ProtoMember(1, IsRequired = false, Name=@"unionId", DataFormat = DataFormat.TwosComplement)]
		[System.ComponentModel.DefaultValue(default(long))]
		public long unionId
		{
			get { return _unionId; }
			set { _unionId = value; }
		}
		private bool _isAgree = default(bool);
		/// <summary>
		/// False is the default and is not written. A message with isAgree false and unionId 0
		/// therefore serializes to an empty body and cannot be told apart from a blank instance.
		/// </summary>
		[ProtoMember(2, IsRequired = false, Name=@"isAgree", DataFormat = DataFormat.Default)]
		[System.ComponentModel.DefaultValue(default(bool))]
		public bool isAgree
		{
			get { return _isAgree; }
			set { _isAgree = value; }
		}
		private IExtension extensionObject;
		IExtension IExtensible.GetExtensionObject(bool createIfMissing)
		{ return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
		
		[ProtoContract(Name=@"MsgID")]
		public enum MsgID
		{
			
			[ProtoEnum(Name=@"eMsgID", Value=101198)]
			eMsgID = 101198
		}
	}
}
