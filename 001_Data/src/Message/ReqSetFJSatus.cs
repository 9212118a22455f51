/*
 * Carries two optional settings, isAutoFj and autoLev, as protobuf-net fields 1 and 2, and exposes
 * its message id 101133 through the nested MsgID enum.
 */
using System;
using ProtoBuf;

namespace Message
{
	[ProtoContract(Name=@"ReqSetFJSatus")]
	[Serializable]
	public class ReqSetFJSatus : IExtensible
	{
		public ReqSetFJSatus() {}
		
		private bool _isAutoFj = default(bool);
		/// <summary>
		/// False is the declared default, so protobuf-net leaves a false value off the wire, and a
		/// reader that finds no tag 1 gets false.
		/// </summary>
		[ProtoMember(1, IsRequired = false, Name=@"isAutoFj", DataFormat = DataFormat.Default)]
		[System.ComponentModel.DefaultValue(default(bool))]
		public bool isAutoFj
		{
			get { return _isAutoFj; }
			set { _isAutoFj = value; }
		}
		private int _autoLev = default(int);
		[ProtoMember(2, IsRequired = false, Name=@"autoLev", DataFormat = DataFormat.TwosComplement)]
		[System.ComponentModel.DefaultValue(default(int))]
		public int autoLev
		{
			get { return _autoLev; }
			set { _autoLev = value; }
		}
		private IExtension extensionObject;
		/// <summary>
		/// Lazily creates the store that protobuf-net uses for fields with unknown tags, so those
		/// fields survive a read followed by a rewrite.
		/// </summary>
		IExtension IExtensible.GetExtensionObject(bool createIfMissing)
		{ return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
		
		[ProtoContract(Name=@"MsgID")]
		public enum MsgID
		{
			
			[ProtoEnum(Name=@"eMsgID", Value=101133)]
			eMsgID = 101133
		}
	}
}
