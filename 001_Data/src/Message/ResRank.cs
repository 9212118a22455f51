/*
 * Ranking reply contract that pairs a repeated list of union entries with an optional single union
 * entry, and a repeated list of player entries with an optional single player entry. The lists are
 * read-only and filled in place by protobuf-net, and the single entries stay null when the sender
 * leaves them out.
 */
using System;
using ProtoBuf;

namespace Message
{
	[ProtoContract(Name=@"ResRank")]
	[Serializable]
	public class ResRank : IExtensible
	{
		public ResRank() {}
		
		private readonly System.Collections.Generic.List<UnionInfoInRank> _unionList = new System.Collections.Generic.List<UnionInfoInRank>();
		[ProtoMember(1, Name=@"unionList", DataFormat = DataFormat.Default)]
		public System.Collections.Generic.List<UnionInfoInRank> unionList
		{
			get { return _unionList; }
		}
		
		private UnionInfoInRank _myUnionInfo = null;
		/// <summary>
		/// Null by default and skipped while null, so a reply may carry the list without this
		/// entry; check it before use.
		/// </summary>
		[ProtoMember(2, IsRequired = false, Name=@"myUnionInfo", DataFormat = DataFormat.Default)]
		[System.ComponentModel.DefaultValue(null)]
		public UnionInfoInRank myUnionInfo
		{
			get { return _myUnionInfo; }
			set { _myUnionInfo = value; }
		}
		private readonly System.Collections.Generic.List<PlayerInfoInRank> _playerList = new System.Collections.Generic.List<PlayerInfoInRank>();
		[ProtoMember(3, Name=@"playerList", DataFormat = DataFormat.Default)]
		public System.Collections.Generic.List<PlayerInfoInRank> playerList
		{
			get { return _playerList; }
		}
		
		private PlayerInfoInRank _selfInfo = null;
		/// <summary>
		/// Same optional handling as myUnionInfo, at tag 4 for the player side.
		/// </summary>
		[ProtoMember(4, IsRequired = false, Name=@"selfInfo", DataFormat = DataFormat.Default)]
		[System.ComponentModel.DefaultValue(null)]
		public PlayerInfoInRank selfInfo
		{
			get { return _selfInfo; }
			set { _selfInfo = value; }
		}
		private IExtension extensionObject;
		IExtension IExtensible.GetExtensionObject(bool createIfMissing)
		{ return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
		
		[ProtoContract(Name=@"MsgID")]
		public enum MsgID
		{
			
			[ProtoEnum(Name=@"eMsgID", Value=101201)]
			eMsgID = 101201
		}
	}
}
