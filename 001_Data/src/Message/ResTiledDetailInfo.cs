/*
 * Reply contract that gathers three optional sub-messages (mapTradeData, npcInfo, durable)
 * alongside a user id, user and union names, a union prestige value and leaderSupUnionId. Every
 * field is optional: sub-messages default to null, strings to empty and numbers to 0, and any
 * field equal to its default is not serialized. A receiver therefore has to null-check all three
 * sub-messages and cannot tell a zero id from an absent one.
 */
using System;
using ProtoBuf;

namespace Message
{
	[ProtoContract(Name=@"ResTiledDetailInfo")]
	[Serializable]
	public class ResTiledDetailInfo : IExtensible
	{
		public ResTiledDetailInfo() {}
		
		private MapTradeData _mapTradeData = null;
		/// <summary>
		/// Null unless tag 1 is present; a reply may carry this, npcInfo, both or neither.
		/// </summary>
		[ProtoMember(1, IsRequired = false, Name=@"mapTradeData", DataFormat = DataFormat.Default)]
		[System.ComponentModel.DefaultValue(null)]
		public MapTradeData mapTradeData
		{
			get { return _mapTradeData; }
			set { _mapTradeData = value; }
		}
		private NPCInfo _npcInfo = null;
		[ProtoMember(2, IsRequired = false, Name=@"npcInfo", DataFormat = DataFormat.Default)]
		[System.ComponentModel.DefaultValue(null)]
		public NPCInfo npcInfo
		{
			get { return _npcInfo; }
			set { _npcInfo = value; }
		}
		private long _userId = default(long);
		/// <summary>
		/// A long varint; when it reads back as 0, the field was either absent or set to 0, and the
		/// two cannot be told apart.
		/// </summary>
		[ProtoMember(3, IsRequired = false, Name=@"userId", DataFormat = DataFormat.TwosComplement)]
		[System.ComponentModel.DefaultValue(default(long))]
		public long userId
		{
			get { return _userId; }
			set { _userId = value; }
		}
		private string _userName = "";
		[ProtoMember(4, IsRequired = false, Name=@"userName", DataFormat = DataFormat.Default)]
		[System.ComponentModel.DefaultValue("")]
		public string userName
		{
			get { return _userName; }
			set { _userName = value; }
		}
		private string _unionName = "";
		[ProtoMember(5, IsRequired = false, Name=@"unionName", DataFormat = DataFormat.Default)]
		[System.ComponentModel.DefaultValue("")]
		public string unionName
		{
			get { return _unionName; }
			set { _unionName = value; }
		}
		private int _unionPrestige = default(int);
		[ProtoMember(6, IsRequired = false, Name=@"unionPrestige", DataFormat = DataFormat.TwosComplement)]
		[System.ComponentModel.DefaultValue(default(int))]
		public int unionPrestige
		{
			get { return _unionPrestige; }
			set { _unionPrestige = value; }
		}
		private long _leaderSupUnionId = default(long);
		/// <summary>
		/// Another long varint, with the same zero-means-absent rule as userId.
		/// </summary>
		[ProtoMember(7, IsRequired = false, Name=@"leaderSupUnionId", DataFormat = DataFormat.TwosComplement)]
		[System.ComponentModel.DefaultValue(default(long))]
		public long leaderSupUnionId
		{
			get { return _leaderSupUnionId; }
			set { _leaderSupUnionId = value; }
		}
		private VLimit _durable = null;
		/// <summary>
		/// Tag 8 sub-message of type VLimit; null when not sent.
		/// </summary>
		[ProtoMember(8, IsRequired = false, Name=@"durable", DataFormat = DataFormat.Default)]
		[System.ComponentModel.DefaultValue(null)]
		public VLimit durable
		{
			get { return _durable; }
			set { _durable = value; }
		}
		private IExtension extensionObject;
		IExtension IExtensible.GetExtensionObject(bool createIfMissing)
		{ return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
		
		[ProtoContract(Name=@"MsgID")]
		public enum MsgID
		{
			
			[ProtoEnum(Name=@"eMsgID", Value=101186)]
			eMsgID = 101186
		}
	}
}
