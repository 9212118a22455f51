/*
 * Request pairing one MapMark with a handling type, both required, paired with the number 101107
 * by the nested enum.
 */
using System;
using ProtoBuf;

namespace Message
{
	[ProtoContract(Name=@"ReqMapMark")]
	[Serializable]
	public class ReqMapMark : IExtensible
	{
		public ReqMapMark() {}
		
		/// <summary>
		/// markInfo is a nested message, written as a length-prefixed block under tag 1; the field
		/// starts as null until a caller assigns it.
		/// </summary>
		private MapMark _markInfo;
		[ProtoMember(1, IsRequired = true, Name=@"markInfo", DataFormat = DataFormat.Default)]
		public MapMark markInfo
		{
			get { return _markInfo; }
			set { _markInfo = value; }
		}
		private DataHandleType _handleType;
		[ProtoMember(2, IsRequired = true, Name=@"handleType", DataFormat = DataFormat.TwosComplement)]
		public DataHandleType handleType
		{
			get { return _handleType; }
			set { _handleType = value; }
		}
		private IExtension extensionObject;
		IExtension IExtensible.GetExtensionObject(bool createIfMissing)
		{ return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
		
	  [ProtoContract(Name=@"MsgID")]
		public enum MsgID
		{
			
			[ProtoEnum(Name=@"eMsgID", Value=101107)]
			eMsgID = 101107
		}
	}
}
