/*
 * A protobuf message carrying an optional DeclareWar payload in field 1 and a UnionWarEnum stage
 * in field 2. The nested MsgID enum holds the constant 800109 alongside the message.
 */
using System;
using ProtoBuf;

namespace Message
{
	[ProtoContract(Name=@"UnionWarNotice")]
	[Serializable]
	public class UnionWarNotice : IExtensible
	{
		public UnionWarNotice() {}
		
		private DeclareWar _declareWar = null;
		[ProtoMember(1, IsRequired = false, Name=@"declareWar", DataFormat = DataFormat.Default)]
		[System.ComponentModel.DefaultValue(null)]
		public DeclareWar declareWar
		{
			get { return _declareWar; }
			set { _declareWar = value; }
		}
		/// <summary>
		/// Because DeclareWarStart is the DefaultValue, a notice at that stage omits field 2 and
		/// decodes back to DeclareWarStart.
		/// </summary>
		private UnionWarEnum _resType = UnionWarEnum.DeclareWarStart;
		[ProtoMember(2, IsRequired = false, Name=@"resType", DataFormat = DataFormat.TwosComplement)]
		[System.ComponentModel.DefaultValue(UnionWarEnum.DeclareWarStart)]
		public UnionWarEnum resType
		{
			get { return _resType; }
			set { _resType = value; }
		}
		private IExtension extensionObject;
		IExtension IExtensible.GetExtensionObject(bool createIfMissing)
		{ return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
		
		[ProtoContract(Name=@"MsgID")]
		public enum MsgID
		{
			
			[ProtoEnum(Name=@"eMsgID", Value=800109)]
			eMsgID = 800109
		}
	}
}
