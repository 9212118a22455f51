/*
 * One union member's record as a protobuf message with 13 optional fields, tagged 1 to 13 in
 * declaration order. Each scalar field's initializer is also its DefaultValue. protobuf-net writes
 * a field only when it differs from that value, and a reader that finds the field absent keeps the
 * initializer. point is a nested Point message and stays null unless it is set or received.
 */
using System;
using ProtoBuf;

namespace Message
{
	[ProtoContract(Name=@"UnionMemberInfo")]
	[Serializable]
	public class UnionMemberInfo : IExtensible
	{
		public UnionMemberInfo() {}
		
		/// <summary>
		/// userId is written as a varint. With TwosComplement a negative id costs 10 bytes, while
		/// an id such as 300 costs 2.
		/// </summary>
		private long _userId = default(long);
		[ProtoMember(1, IsRequired = false, Name=@"userId", DataFormat = DataFormat.TwosComplement)]
		[System.ComponentModel.DefaultValue(default(long))]
		public long userId
		{
			get { return _userId; }
			set { _userId = value; }
		}
		/// <summary>
		/// The default here is leader. A member whose job equals leader sends nothing for field 2,
		/// and the reader still sees leader, so changing this initializer on only one side would
		/// change how absent fields are read.
		/// </summary>
		private UnionJobType _job = UnionJobType.leader;
		[ProtoMember(2, IsRequired = false, Name=@"job", DataFormat = DataFormat.TwosComplement)]
		[System.ComponentModel.DefaultValue(UnionJobType.leader)]
		public UnionJobType job
		{
			get { return _job; }
			set { _job = value; }
		}
		private long _nextLeaderId = default(long);
		[ProtoMember(3, IsRequired = false, Name=@"nextLeaderId", DataFormat = DataFormat.TwosComplement)]
		[System.ComponentModel.DefaultValue(default(long))]
		public long nextLeaderId
		{
			get { return _nextLeaderId; }
			set { _nextLeaderId = value; }
		}
		private int _prestigeValue = default(int);
		[ProtoMember(4, IsRequired = false, Name=@"prestigeValue", DataFormat = DataFormat.TwosComplement)]
		[System.ComponentModel.DefaultValue(default(int))]
		public int prestigeValue
		{
			get { return _prestigeValue; }
			set { _prestigeValue = value; }
		}
		/// <summary>
		/// The empty string is the DefaultValue, so an empty name is not written. A null name is
		/// also skipped and arrives as an empty string.
		/// </summary>
		private string _userName = "";
		[ProtoMember(5, IsRequired = false, Name=@"userName", DataFormat = DataFormat.Default)]
		[System.ComponentModel.DefaultValue("")]
		public string userName
		{
			get { return _userName; }
			set { _userName = value; }
		}
		private int _contributionAll = default(int);
		[ProtoMember(6, IsRequired = false, Name=@"contributionAll", DataFormat = DataFormat.TwosComplement)]
		[System.ComponentModel.DefaultValue(default(int))]
		public int contributionAll
		{
			get { return _contributionAll; }
			set { _contributionAll = value; }
		}
		private int _contributionWeek = default(int);
		[ProtoMember(7, IsRequired = false, Name=@"contributionWeek", DataFormat = DataFormat.TwosComplement)]
		[System.ComponentModel.DefaultValue(default(int))]
		public int contributionWeek
		{
			get { return _contributionWeek; }
			set { _contributionWeek = value; }
		}
		/// <summary>
		/// A false isOnline or isDown is left out of the message, so a reader cannot tell false
		/// apart from never set.
		/// </summary>
		private bool _isOnline = default(bool);
		[ProtoMember(8, IsRequired = false, Name=@"isOnline", DataFormat = DataFormat.Default)]
		[System.ComponentModel.DefaultValue(default(bool))]
		public bool isOnline
		{
			get { return _isOnline; }
			set { _isOnline = value; }
		}
		private int _tileId = default(int);
		[ProtoMember(9, IsRequired = false, Name=@"tileId", DataFormat = DataFormat.TwosComplement)]
		[System.ComponentModel.DefaultValue(default(int))]
		public int tileId
		{
			get { return _tileId; }
			set { _tileId = value; }
		}
		private int _kv = default(int);
		[ProtoMember(10, IsRequired = false, Name=@"kv", DataFormat = DataFormat.TwosComplement)]
		[System.ComponentModel.DefaultValue(default(int))]
		public int kv
		{
			get { return _kv; }
			set { _kv = value; }
		}
		/// <summary>
		/// Unlike the scalar fields, point has no non-null fallback. If field 11 is absent it stays
		/// null, so readers must check for null before using it.
		/// </summary>
		private Point _point = null;
		[ProtoMember(11, IsRequired = false, Name=@"point", DataFormat = DataFormat.Default)]
		[System.ComponentModel.DefaultValue(null)]
		public Point point
		{
			get { return _point; }
			set { _point = value; }
		}
		private bool _isDown = default(bool);
		[ProtoMember(12, IsRequired = false, Name=@"isDown", DataFormat = DataFormat.Default)]
		[System.ComponentModel.DefaultValue(default(bool))]
		public bool isDown
		{
			get { return _isDown; }
			set { _isDown = value; }
		}
		private long _retireTime = default(long);
		[ProtoMember(13, IsRequired = false, Name=@"retireTime", DataFormat = DataFormat.TwosComplement)]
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
