/*
 * Returns the integers reason, allCount, recruitMoney, skillMoney, skillNum, heroD, heroC and
 * heroB, plus a repeated heroAIdList, as protobuf-net fields 1 to 9 under message id 101151. All
 * scalar members are optional with a zero default, so zero values are left off the wire and read
 * back as 0.
 */
using System;
using ProtoBuf;

namespace Message
{
	[ProtoContract(Name=@"ResCustomRecruitHero")]
	[Serializable]
	public class ResCustomRecruitHero : IExtensible
	{
		public ResCustomRecruitHero() {}
		
		/// <summary>
		/// A reason of 0 is never transmitted, so a receiver gets 0 both when the sender set 0 and
		/// when it set nothing.
		/// </summary>
		private int _reason = default(int);
		[ProtoMember(1, IsRequired = false, Name=@"reason", DataFormat = DataFormat.TwosComplement)]
		[System.ComponentModel.DefaultValue(default(int))]
		public int reason
		{
			get { return _reason; }
			set { _reason = value; }
		}
		private int _allCount = default(int);
		[ProtoMember(2, IsRequired = false, Name=@"allCount", DataFormat = DataFormat.TwosComplement)]
		[System.ComponentModel.DefaultValue(default(int))]
		public int allCount
		{
			get { return _allCount; }
			set { _allCount = value; }
		}
		private int _recruitMoney = default(int);
		[ProtoMember(3, IsRequired = false, Name=@"recruitMoney", DataFormat = DataFormat.TwosComplement)]
		[System.ComponentModel.DefaultValue(default(int))]
		public int recruitMoney
		{
			get { return _recruitMoney; }
			set { _recruitMoney = value; }
		}
		private int _skillMoney = default(int);
		[ProtoMember(4, IsRequired = false, Name=@"skillMoney", DataFormat = DataFormat.TwosComplement)]
		[System.ComponentModel.DefaultValue(default(int))]
		public int skillMoney
		{
			get { return _skillMoney; }
			set { _skillMoney = value; }
		}
		private int _skillNum = default(int);
		[ProtoMember(5, IsRequired = false, Name=@"skillNum", DataFormat = DataFormat.TwosComplement)]
		[System.ComponentModel.DefaultValue(default(int))]
		public int skillNum
		{
			get { return _skillNum; }
			set { _skillNum = value; }
		}
		/// <summary>
		/// heroD, heroC and heroB use tags 6, 7 and 8 in that order, so the letters run backward
		/// while the tags run forward. Only the tags decide which value lands in which property on
		/// the other side.
		/// </summary>
		private int _heroD = default(int);
		[ProtoMember(6, IsRequired = false, Name=@"heroD", DataFormat = DataFormat.TwosComplement)]
		[System.ComponentModel.DefaultValue(default(int))]
		public int heroD
		{
			get { return _heroD; }
			set { _heroD = value; }
		}
		private int _heroC = default(int);
		[ProtoMember(7, IsRequired = false, Name=@"heroC", DataFormat = DataFormat.TwosComplement)]
		[System.ComponentModel.DefaultValue(default(int))]
		public int heroC
		{
			get { return _heroC; }
			set { _heroC = value; }
		}
		private int _heroB = default(int);
		[ProtoMember(8, IsRequired = false, Name=@"heroB", DataFormat = DataFormat.TwosComplement)]
		[System.ComponentModel.DefaultValue(default(int))]
		public int heroB
		{
			get { return _heroB; }
			set { _heroB = value; }
		}
		/// <summary>
		/// The member is not marked packed, so each int in the list is written as its own varint
		/// entry with tag 9. Reading appends each element in order, and an empty list writes
		/// nothing.
		/// </summary>
		private readonly System.Collections.Generic.List<int> _heroAIdList = new System.Collections.Generic.List<int>();
		[ProtoMember(9, Name=@"heroAIdList", DataFormat = DataFormat.TwosComplement)]
		public System.Collections.Generic.List<int> heroAIdList
		{
			get { return _heroAIdList; }
		}
		
		private IExtension extensionObject;
		IExtension IExtensible.GetExtensionObject(bool createIfMissing)
		{ return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
		
		[ProtoContract(Name=@"MsgID")]
		public enum MsgID
		{
			
			[ProtoEnum(Name=@"eMsgID", Value=101151)]
			eMsgID = 101151
		}
	}
}
