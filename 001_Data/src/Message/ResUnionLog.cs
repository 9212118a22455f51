/*
 * Reply contract with one repeated UnionLog list at tag 1, extension storage and a MsgID constant.
 */
using System;
using ProtoBuf;

namespace Message
{
	[ProtoContract(Name=@"ResUnionLog")]
	[Serializable]
	public class ResUnionLog : IExtensible
	{
		public ResUnionLog() {}
		
		private readonly System.Collections.Generic.List<UnionLog> _log = new System.Collections.Generic.List<UnionLog>();
		/// <summary>
		/// Read-only list populated in place by the decoder; elements keep the order in which they
		/// arrive.
		/// </summary>
		[ProtoMember(1, Name=@"log", DataFormat = DataFormat.Default)]
		public System.Collections.Generic.List<UnionLog> log
		{
			get { return _log; }
		}
		
		private IExtension extensionObject;
		IExtension IExtensible.GetExtensionObject(bool createIfMissing)
		{ return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
		
		[ProtoContract(Name=@"MsgID")]
		public enum MsgID
		{
			
			[ProtoEnum(Name=@"eMsgID", Value=101194)]
			eMsgID = 101194
		}
	}
}
