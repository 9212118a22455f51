/*
 * Carries a list of user summaries together with a handling type, as a protobuf-net message whose
 * nested enum pairs it with the number 101110.
 */
using System;
using System.Collections.Generic;
using ProtoBuf;

namespace Message
{
	[ProtoContract(Name=@"BlackListNotice")]
	[Serializable]
	public class BlackListNotice : IExtensible
	{
		public BlackListNotice() {}
		
		/// <summary>
		/// The list has no setter, so protobuf-net adds decoded entries to this instance; an empty
		/// list writes nothing for tag 1 and decodes back as an empty list, not null.
		/// </summary>
		private readonly List<UserSimpleData> _blackList = new List<UserSimpleData>();
		[ProtoMember(1, Name=@"blackList", DataFormat = DataFormat.Default)]
		public List<UserSimpleData> blackList
		{
			get { return _blackList; }
		}
		private DataHandleType _type;
		[ProtoMember(2, IsRequired = true, Name=@"type", DataFormat = DataFormat.TwosComplement)]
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
			
			[ProtoEnum(Name=@"eMsgID", Value=101110)]
			eMsgID = 101110
		}
	}
}
