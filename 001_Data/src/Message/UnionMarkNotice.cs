/*
 * A protobuf message that pairs an optional UnionMarkInfo in field 1 with a DataHandleType in
 * field 2. protobuf-net reads and writes it from the attributes alone. The nested MsgID enum holds
 * the constant 800144 alongside the message.
 */
using System;
using ProtoBuf;

namespace Message
{
	[ProtoContract(Name=@"UnionMarkNotice")]
	[Serializable]
	public class UnionMarkNotice : IExtensible
	{
		public UnionMarkNotice() {}
		
		private UnionMarkInfo _info = null;
		[ProtoMember(1, IsRequired = false, Name=@"info", DataFormat = DataFormat.Default)]
		[System.ComponentModel.DefaultValue(null)]
		public UnionMarkInfo info
		{
			get { return _info; }
			set { _info = value; }
		}
		/// <summary>
		/// add is both the initializer and the DefaultValue. A notice whose type is add therefore
		/// writes no field 2, and a reader that finds no field 2 keeps add, so both ends must agree
		/// on this default.
		/// </summary>
		private DataHandleType _type = DataHandleType.add;
		[ProtoMember(2, IsRequired = false, Name=@"type", DataFormat = DataFormat.TwosComplement)]
		[System.ComponentModel.DefaultValue(DataHandleType.add)]
		public DataHandleType type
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
			
			[ProtoEnum(Name=@"eMsgID", Value=800144)]
			eMsgID = 800144
		}
	}
}
