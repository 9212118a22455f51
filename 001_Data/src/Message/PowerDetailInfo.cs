/*
 * Describes one user's standing inside a union. It carries the user id, job type, names, the union
 * and supUnion ids, a shengwang value, a userDse string, the next leader id and a retire time. All
 * eleven fields are optional and fall back to their initializers when absent. The message has no
 * lists and no message number of its own.
 */
using System;
using ProtoBuf;

namespace Message
{
	[ProtoContract(Name=@"PowerDetailInfo")]
	[Serializable]
	public class PowerDetailInfo : IExtensible
	{
		public PowerDetailInfo() {}
		
		private long _userId = default(long);
		[ProtoMember(1, IsRequired = false, Name=@"userId", DataFormat = DataFormat.TwosComplement)]
		[System.ComponentModel.DefaultValue(default(long))]
		public long userId
		{
			get { return _userId; }
			set { _userId = value; }
		}
		/// <summary>
		/// Both the initializer and DefaultValue are leader, so a leader is never written and a
		/// missing field 2 reads back as leader. Changing only one of the two would make round
		/// trips disagree.
		/// </summary>
		private UnionJobType _jobType = UnionJobType.leader;
		[ProtoMember(2, IsRequired = false, Name=@"jobType", DataFormat = DataFormat.TwosComplement)]
		[System.ComponentModel.DefaultValue(UnionJobType.leader)]
		public UnionJobType jobType
		{
			get { return _jobType; }
			set { _jobType = value; }
		}
		private string _userName = "";
		[ProtoMember(3, IsRequired = false, Name=@"userName", DataFormat = DataFormat.Default)]
		[System.ComponentModel.DefaultValue("")]
		public string userName
		{
			get { return _userName; }
			set { _userName = value; }
		}
		private long _unionId = default(long);
		[ProtoMember(4, IsRequired = false, Name=@"unionId", DataFormat = DataFormat.TwosComplement)]
		[System.ComponentModel.DefaultValue(default(long))]
		public long unionId
		{
			get { return _unionId; }
			set { _unionId = value; }
		}
		/// <summary>
		/// supUnionId and supUnionName are separate fields 5 and 9, so nothing here keeps the name
		/// in step with the id. A 0 id and an empty name are both simply absent from the wire.
		/// </summary>
		private long _supUnionId = default(long);
		[ProtoMember(5, IsRequired = false, Name=@"supUnionId", DataFormat = DataFormat.TwosComplement)]
		[System.ComponentModel.DefaultValue(default(long))]
		public long supUnionId
		{
			get { return _supUnionId; }
			set { _supUnionId = value; }
		}
		private int _shengwang = default(int);
		[ProtoMember(6, IsRequired = false, Name=@"shengwang", DataFormat = DataFormat.TwosComplement)]
		[System.ComponentModel.DefaultValue(default(int))]
		public int shengwang
		{
			get { return _shengwang; }
			set { _shengwang = value; }
		}
		private string _unionName = "";
		[ProtoMember(7, IsRequired = false, Name=@"unionName", DataFormat = DataFormat.Default)]
		[System.ComponentModel.DefaultValue("")]
		public string unionName
		{
			get { return _unionName; }
			set { _unionName = value; }
		}
		private string _userDse = "";
		[ProtoMember(8, IsRequired = false, Name=@"userDse", DataFormat = DataFormat.Default)]
		[System.ComponentModel.DefaultValue("")]
		public string userDse
		{
			get { return _userDse; }
			set { _userDse = value; }
		}
		private string _supUnionName = "";
		[ProtoMember(9, IsRequired = false, Name=@"supUnionName", DataFormat = DataFormat.Default)]
		[System.ComponentModel.DefaultValue("")]
		public string supUnionName
		{
			get { return _supUnionName; }
			set { _supUnionName = value; }
		}
		/// <summary>
		/// nextLeaderId and retireTime use tags 10 and 11, which still fit a one-byte key, since 10
		/// &lt;&lt; 3 is 80, under 128.
		/// </summary>
		private long _nextLeaderId = default(long);
		[ProtoMember(10, IsRequired = false, Name=@"nextLeaderId", DataFormat = DataFormat.TwosComplement)]
		[System.ComponentModel.DefaultValue(default(long))]
		public long nextLeaderId
		{
			get { return _nextLeaderId; }
			set { _nextLeaderId = value; }
		}
		/// <summary>
		/// A retireTime of 0 is never sent, so 0 is what readers see when no retire time was set.
		/// </summary>
		private long _retireTime = default(long);
		[ProtoMember(11, IsRequired = false, Name=@"retireTime", DataFormat = DataFormat.TwosComplement)]
		[System.ComponentModel.DefaultValue(default(long))]
		public long retireTime
		{
			get { return _retireTime; }
			set { _retireTime = value; }
		}
		private IExtension extensionObject;
		IExtension IExtensible.GetExtensionObject(bool createIfMissing)
		{ return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
	}
}
