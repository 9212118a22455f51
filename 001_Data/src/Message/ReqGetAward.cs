/*
 * Protobuf-net request that carries an activity id and an award id, numbered 101127. Both fields
 * are optional ints that are left out when they are zero.
 */
using System;
using ProtoBuf;

namespace Message
{
	[ProtoContract(Name=@"ReqGetAward")]
	[Serializable]
	public class ReqGetAward : IExtensible
	{
		public ReqGetAward() {}
		
		private int _activityId = default(int);
		[ProtoMember(1, IsRequired = false, Name=@"activityId", DataFormat = DataFormat.TwosComplement)]
		[System.ComponentModel.DefaultValue(default(int))]
		public int activityId
		{
			get { return _activityId; }
			set { _activityId = value; }
		}
		/// <summary>
		/// With awardId at 0 nothing is written for field 2. A reader then sees 0 and cannot tell
		/// that from an explicit 0.
		/// </summary>
		private int _awardId = default(int);
		[ProtoMember(2, IsRequired = false, Name=@"awardId", DataFormat = DataFormat.TwosComplement)]
		[System.ComponentModel.DefaultValue(default(int))]
		public int awardId
		{
			get { return _awardId; }
			set { _awardId = value; }
		}
		private IExtension extensionObject;
		IExtension IExtensible.GetExtensionObject(bool createIfMissing)
		{ return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
		
		[ProtoContract(Name=@"MsgID")]
		public enum MsgID
		{
			
			[ProtoEnum(Name=@"eMsgID", Value=101127)]
			eMsgID = 101127
		}
	}
}
