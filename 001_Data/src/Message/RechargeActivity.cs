/*
 * Describes a recharge activity: a list of rechargeActAwardData entries, the user's recharge
 * number, a resetTime, and the activitySTime and activityETime values, all as protobuf fields.
 */
using System;
using ProtoBuf;

namespace Message
{
	[ProtoContract(Name=@"RechargeActivity")]
	[Serializable]
	public class RechargeActivity : IExtensible
	{
		public RechargeActivity() {}
		
		/// <summary>
		/// The list is readonly with no setter, so the serializer adds entries to this existing
		/// list. Deserializing twice into the same instance leaves duplicates.
		/// </summary>
		private readonly System.Collections.Generic.List<rechargeActAwardData> _awardList = new System.Collections.Generic.List<rechargeActAwardData>();
		[ProtoMember(1, Name=@"awardList", DataFormat = DataFormat.Default)]
		public System.Collections.Generic.List<rechargeActAwardData> awardList
		{
			get { return _awardList; }
		}
		
		private int _userRechargeNum = default(int);
		[ProtoMember(2, IsRequired = false, Name=@"userRechargeNum", DataFormat = DataFormat.TwosComplement)]
		[System.ComponentModel.DefaultValue(default(int))]
		public int userRechargeNum
		{
			get { return _userRechargeNum; }
			set { _userRechargeNum = value; }
		}
		/// <summary>
		/// resetTime is omitted when 0, so readers cannot tell an unset reset time from a zero one.
		/// </summary>
		private long _resetTime = default(long);
		[ProtoMember(3, IsRequired = false, Name=@"resetTime", DataFormat = DataFormat.TwosComplement)]
		[System.ComponentModel.DefaultValue(default(long))]
		public long resetTime
		{
			get { return _resetTime; }
			set { _resetTime = value; }
		}
		/// <summary>
		/// activitySTime and activityETime are separate longs with no check that one precedes the
		/// other, and either is omitted when 0.
		/// </summary>
		private long _activitySTime = default(long);
		[ProtoMember(4, IsRequired = false, Name=@"activitySTime", DataFormat = DataFormat.TwosComplement)]
		[System.ComponentModel.DefaultValue(default(long))]
		public long activitySTime
		{
			get { return _activitySTime; }
			set { _activitySTime = value; }
		}
		private long _activityETime = default(long);
		[ProtoMember(5, IsRequired = false, Name=@"activityETime", DataFormat = DataFormat.TwosComplement)]
		[System.ComponentModel.DefaultValue(default(long))]
		public long activityETime
		{
			get { return _activityETime; }
			set { _activityETime = value; }
		}
		private IExtension extensionObject;
		IExtension IExtensible.GetExtensionObject(bool createIfMissing)
		{ return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
	}
}
