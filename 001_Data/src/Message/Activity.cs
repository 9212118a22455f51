/*
 * Protobuf-net message describing one activity, as held in AcityListNotice.activityList; it
 * combines scalar fields, repeated lists and an optional nested RechargeActivity.
 */
using System;
using ProtoBuf;

namespace Message
{
	[ProtoContract(Name=@"Activity")]
	[Serializable]
	public class Activity : IExtensible
	{
		public Activity() {}
		
		private long _endTime = default(long);
		/// <summary>
		/// Member numbers are the wire tags and must match the server's schema; TwosComplement
		/// writes plain varints, so a negative value costs ten bytes.
		/// </summary>
		[ProtoMember(1, IsRequired = false, Name=@"endTime", DataFormat = DataFormat.TwosComplement)]
		[System.ComponentModel.DefaultValue(default(long))]
		public long endTime
		{
			get { return _endTime; }
			set { _endTime = value; }
		}
		/// <summary>
		/// Repeated fields have getters only: deserialization adds into the existing list, and an
		/// empty list writes nothing.
		/// </summary>
		private readonly System.Collections.Generic.List<string> _rankInfo = new System.Collections.Generic.List<string>();
		[ProtoMember(2, Name=@"rankInfo", DataFormat = DataFormat.Default)]
		public System.Collections.Generic.List<string> rankInfo
		{
			get { return _rankInfo; }
		}
		
		private readonly System.Collections.Generic.List<int> _starId = new System.Collections.Generic.List<int>();
		[ProtoMember(3, Name=@"starId", DataFormat = DataFormat.TwosComplement)]
		public System.Collections.Generic.List<int> starId
		{
			get { return _starId; }
		}
		
		private int _curTrun = default(int);
		[ProtoMember(4, IsRequired = false, Name=@"curTrun", DataFormat = DataFormat.TwosComplement)]
		[System.ComponentModel.DefaultValue(default(int))]
		public int curTrun
		{
			get { return _curTrun; }
			set { _curTrun = value; }
		}
		private readonly System.Collections.Generic.List<AwardInfo> _awardInfo = new System.Collections.Generic.List<AwardInfo>();
		[ProtoMember(5, Name=@"awardInfo", DataFormat = DataFormat.Default)]
		public System.Collections.Generic.List<AwardInfo> awardInfo
		{
			get { return _awardInfo; }
		}
		
		private int _gotDays = default(int);
		[ProtoMember(6, IsRequired = false, Name=@"gotDays", DataFormat = DataFormat.TwosComplement)]
		[System.ComponentModel.DefaultValue(default(int))]
		public int gotDays
		{
			get { return _gotDays; }
			set { _gotDays = value; }
		}
		/// <summary>
		/// A missing nested message reads as null, so callers must check it before use.
		/// </summary>
		private RechargeActivity _rechargeActivity = null;
		[ProtoMember(7, IsRequired = false, Name=@"rechargeActivity", DataFormat = DataFormat.Default)]
		[System.ComponentModel.DefaultValue(null)]
		public RechargeActivity rechargeActivity
		{
			get { return _rechargeActivity; }
			set { _rechargeActivity = value; }
		}
		private int _activityId = default(int);
		[ProtoMember(8, IsRequired = false, Name=@"activityId", DataFormat = DataFormat.TwosComplement)]
		[System.ComponentModel.DefaultValue(default(int))]
		public int activityId
		{
			get { return _activityId; }
			set { _activityId = value; }
		}
		private int _oldForces = default(int);
		[ProtoMember(9, IsRequired = false, Name=@"oldForces", DataFormat = DataFormat.TwosComplement)]
		[System.ComponentModel.DefaultValue(default(int))]
		public int oldForces
		{
			get { return _oldForces; }
			set { _oldForces = value; }
		}
		/// <summary>
		/// Unknown fields from the wire are kept in the extension object, which is created only
		/// when asked for with createIfMissing.
		/// </summary>
		private IExtension extensionObject;
		IExtension IExtensible.GetExtensionObject(bool createIfMissing)
		{ return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
	}
}
