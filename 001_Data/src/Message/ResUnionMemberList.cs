/*
 * Reply contract that holds one repeated UnionMemberInfo list, named MemberList on the wire, with
 * extension storage and a MsgID constant.
 */
using System;
using ProtoBuf;

namespace Message
{
	[ProtoContract(Name=@"ResUnionMemberList")]
	[Serializable]
	public class ResUnionMemberList : IExtensible
	{
		public ResUnionMemberList() {}
		
		private readonly System.Collections.Generic.List<UnionMemberInfo> _MemberList = new System.Collections.Generic.List<UnionMemberInfo>();
		/// <summary>
		/// The capitalized name is kept as written, but binary encoding uses only tag 1; decoding
		/// appends elements into this read-only list.
		/// </summary>
		[ProtoMember(1, Name=@"MemberList", DataFormat = DataFormat.Default)]
		public System.Collections.Generic.List<UnionMemberInfo> MemberList
		{
			get { return _MemberList; }
		}
		
		private IExtension extensionObject;
		IExtension IExtensible.GetExtensionObject(bool createIfMissing)
		{ return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
		
		[ProtoContract(Name=@"MsgID")]
		public enum MsgID
		{
			
			[ProtoEnum(Name=@"eMsgID", Value=101135)]
			eMsgID = 101135
		}
	}
}
