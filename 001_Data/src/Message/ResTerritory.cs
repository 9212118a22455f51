/*
 * Reply contract whose payload is a repeated TerritoryInfo list at tag 1, with extension storage
 * and a MsgID constant.
 */
using System;
using ProtoBuf;

namespace Message
{
	[ProtoContract(Name=@"ResTerritory")]
	[Serializable]
	public class ResTerritory : IExtensible
	{
		public ResTerritory() {}
		
		private readonly System.Collections.Generic.List<TerritoryInfo> _territoryList = new System.Collections.Generic.List<TerritoryInfo>();
		/// <summary>
		/// No setter, so the decoder appends into this instance; a reply without territories leaves
		/// it empty.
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
			
			[ProtoEnum(Name=@"eMsgID", Value=101184)]
			eMsgID = 101184
		}
	}
}
