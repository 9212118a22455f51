/*
 * Reply contract with a single repeated UnionItemInfo list at tag 1, plus extension storage and a
 * MsgID constant.
 */
using System;
using ProtoBuf;

namespace Message
{
	[ProtoContract(Name=@"ResUnionList")]
	[Serializable]
	public class ResUnionList : IExtensible
	{
		public ResUnionList() {}
		
		private readonly System.Collections.Generic.List<UnionItemInfo> _unionItemInfoList = new System.Collections.Generic.List<UnionItemInfo>();
		/// <summary>
		/// The getter returns the same list created at construction; decoding appends to it, and an
		/// empty list sends nothing.
		/// </summary>
		[ProtoMember(1, Name=@"unionItemInfoList", DataFormat = DataFormat.Default)]
		public System.Collections.Generic.List<UnionItemInfo> unionItemInfoList
		{
			get { return _unionItemInfoList; }
		}
		
		private IExtension extensionObject;
		IExtension IExtensible.GetExtensionObject(bool createIfMissing)
		{ return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
		
		[ProtoContract(Name=@"MsgID")]
		public enum MsgID
		{
			
			[ProtoEnum(Name=@"eMsgID", Value=101192)]
			eMsgID = 101192
		}
	}
}
