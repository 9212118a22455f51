using System;
using ProtoBuf;

namespace Message
{
	/// <summary>
	/// A protobuf-net request with message number 101160 that pairs a hero id with a boolean named
	/// lock.
	/// </summary>
	[ProtoContract(Name=@"ReqLockOrUnlockHero")]
	[Serializable]
	public class ReqLockOrUnlockHero : IExtensible
	{
		public ReqLockOrUnlockHero() {}
		
		private long _heroId = default(long);
		[ProtoMember(1, IsRequired = false, Name=@"heroId", DataFormat = DataFormat.TwosComplement)]
		[System.ComponentModel.DefaultValue(default(long))]
		public long heroId
		{
			get { return _heroId; }
			set { _heroId = value; }
		}
		private bool _lock = default(bool);
		[ProtoMember(2, IsRequired = false, Name=@"lock", DataFormat = DataFormat.Default)]
		[System.ComponentModel.DefaultValue(default(bool))]
		public bool @lock
		{
			get { return _lock; }
			set { _lock = value; }
		}
		private IExtension extensionObject;
		IExtension IExtensible.GetExtensionObject(bool createIfMissing)
		{ return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
		
		[ProtoContract(Name=@"MsgID")]
		public enum MsgID
		{
			
			[ProtoEnum(Name=@"eMsgID", Value=101160)]
			eMsgID = 101160
		}
	}
}
