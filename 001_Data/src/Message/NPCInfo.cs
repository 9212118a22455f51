/*
 * Holds a union's id and names, two SzRank lists, a remaining troop count and a recover time as
 * one protobuf message. Scalars are omitted when they equal their defaults, and both rank lists
 * are filled in place during deserialization.
 */
using System;
using ProtoBuf;

namespace Message
{
	[ProtoContract(Name=@"NPCInfo")]
	[Serializable]
	public class NPCInfo : IExtensible
	{
		public NPCInfo() {}
		
		/// <summary>
		/// This unionId is declared int, while MyUnion carries unionId as long. Both encode as the
		/// same varint, so values inside the int range read back the same on either side.
		/// </summary>
		private int _unionId = default(int);
		[ProtoMember(1, IsRequired = false, Name=@"unionId", DataFormat = DataFormat.TwosComplement)]
		[System.ComponentModel.DefaultValue(default(int))]
		public int unionId
		{
			get { return _unionId; }
			set { _unionId = value; }
		}
		private string _unionName = "";
		[ProtoMember(2, IsRequired = false, Name=@"unionName", DataFormat = DataFormat.Default)]
		[System.ComponentModel.DefaultValue("")]
		public string unionName
		{
			get { return _unionName; }
			set { _unionName = value; }
		}
		private string _leaderName = "";
		[ProtoMember(3, IsRequired = false, Name=@"leaderName", DataFormat = DataFormat.Default)]
		[System.ComponentModel.DefaultValue("")]
		public string leaderName
		{
			get { return _leaderName; }
			set { _leaderName = value; }
		}
		/// <summary>
		/// sdRankList and gcRankList are separate repeated fields 4 and 5 of the same SzRank type.
		/// If sender and receiver disagreed on these tag numbers, the two lists would be exchanged
		/// without any error.
		/// </summary>
		private readonly System.Collections.Generic.List<SzRank> _sdRankList = new System.Collections.Generic.List<SzRank>();
		[ProtoMember(4, Name=@"sdRankList", DataFormat = DataFormat.Default)]
		public System.Collections.Generic.List<SzRank> sdRankList
		{
			get { return _sdRankList; }
		}
		
		private readonly System.Collections.Generic.List<SzRank> _gcRankList = new System.Collections.Generic.List<SzRank>();
		[ProtoMember(5, Name=@"gcRankList", DataFormat = DataFormat.Default)]
		public System.Collections.Generic.List<SzRank> gcRankList
		{
			get { return _gcRankList; }
		}
		
		private int _remainTroopNum = default(int);
		[ProtoMember(6, IsRequired = false, Name=@"remainTroopNum", DataFormat = DataFormat.TwosComplement)]
		[System.ComponentModel.DefaultValue(default(int))]
		public int remainTroopNum
		{
			get { return _remainTroopNum; }
			set { _remainTroopNum = value; }
		}
		/// <summary>
		/// A zero recoverTime is not sent, so the receiver cannot tell zero apart from an unset
		/// value.
		/// </summary>
		private long _recoverTime = default(long);
		[ProtoMember(7, IsRequired = false, Name=@"recoverTime", DataFormat = DataFormat.TwosComplement)]
		[System.ComponentModel.DefaultValue(default(long))]
		public long recoverTime
		{
			get { return _recoverTime; }
			set { _recoverTime = value; }
		}
		private IExtension extensionObject;
		IExtension IExtensible.GetExtensionObject(bool createIfMissing)
		{ return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
	}
}
