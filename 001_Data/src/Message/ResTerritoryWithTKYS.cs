/*
 * Same layout as ResTerritory, a repeated TerritoryInfo list at tag 1, but with its own MsgID
 * constant, so the two replies share a body format and differ only in message id.
 */
using System;
using ProtoBuf;

namespace Message
{
	[ProtoContract(Name=@"ResTerritoryWithTKYS")]
	[Serializable]
	public class ResTerritoryWithTKYS : IExtensible
	{
		public ResTerritoryWithTKYS() {}
		
		private readonly System.Collections.Generic.List<TerritoryInfo> _territoryList = new System.Collections.Generic.List<TerritoryInfo>();
		/// <summary>
		/// Read-only list filled in place during decoding; an empty list is not written.
		/// </summary>
		[ProtoMember(1, Name=@"territoryList", DataFormat = DataFormat.Default)]
		public System.Collections.Generic.List<TerritoryInfo> territoryList
		{
			get { return _territoryList; }
		}
		
		private IExtension extensionObject;
		IExtension IExtensible.GetExtensionObject(bool createIfMissing)
		{ return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
		
		[ProtoContract(Name=@"MsgID")]
		public enum MsgID
		{
			
			[ProtoEnum(Name=@"eMsgID", Value=101207)]
			eMsgID = 101207
		}
	}
}
