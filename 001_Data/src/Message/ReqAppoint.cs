/*
 * Protobuf-net request that pairs a user id with a UnionJobType value, numbered 101143. The job is
 * written as the enum's underlying integer.
 */
using System;
using ProtoBuf;

namespace Message
{
	[ProtoContract(Name=@"ReqAppoint")]
	[Serializable]
	public class ReqAppoint : IExtensible
	{
		public ReqAppoint() {}
		
		private long _userId = default(long);
		[ProtoMember(1, IsRequired = false, Name=@"userId", DataFormat = DataFormat.TwosComplement)]
		[System.ComponentModel.DefaultValue(default(long))]
		public long userId
		{
			get { return _userId; }
			set { _userId = value; }
		}
		/// <summary>
		/// The default is leader rather than whatever enum member is zero. Assigning leader
		/// therefore leaves field 2 out of the bytes, and a reader that finds no field 2 gets
		/// leader back.
		/// </summary>
		private UnionJobType _job = UnionJobType.leader;
		[ProtoMember(2, IsRequired = false, Name=@"job", DataFormat = DataFormat.TwosComplement)]
		[System.ComponentModel.DefaultValue(UnionJobType.leader)]
		public UnionJobType job
		{
			get { return _job; }
			set { _job = value; }
		}
		private IExtension extensionObject;
		IExtension IExtensible.GetExtensionObject(bool createIfMissing)
		{ return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
		
		[ProtoContract(Name=@"MsgID")]
		public enum MsgID
		{
			
			[ProtoEnum(Name=@"eMsgID", Value=101143)]
			eMsgID = 101143
		}
	}
}
