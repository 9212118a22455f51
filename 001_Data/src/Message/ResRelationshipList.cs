/*
 * Reply contract that holds one repeated list of RelationshipInfo sub-messages at tag 1, with
 * extension storage and a MsgID constant.
 */
using System;
using ProtoBuf;

namespace Message
{
	[ProtoContract(Name=@"ResRelationshipList")]
	[Serializable]
	public class ResRelationshipList : IExtensible
	{
		public ResRelationshipList() {}
		
		private readonly System.Collections.Generic.List<RelationshipInfo> _infoList = new System.Collections.Generic.List<RelationshipInfo>();
		/// <summary>
		/// The list has no setter; decoding adds each element to the instance created here, and an
		/// empty list is not written.
		/// </summary>
		[ProtoMember(1, Name=@"infoList", DataFormat = DataFormat.Default)]
		public System.Collections.Generic.List<RelationshipInfo> infoList
		{
			get { return _infoList; }
		}
		
		private IExtension extensionObject;
		IExtension IExtensible.GetExtensionObject(bool createIfMissing)
		{ return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
		
		[ProtoContract(Name=@"MsgID")]
		public enum MsgID
		{
			
			[ProtoEnum(Name=@"eMsgID", Value=101177)]
			eMsgID = 101177
		}
	}
}
