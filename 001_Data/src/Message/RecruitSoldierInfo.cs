/*
 * Pairs a heroId with a count as a protobuf message.
 */
using System;
using ProtoBuf;

namespace Message
{
	[ProtoContract(Name=@"RecruitSoldierInfo")]
	[Serializable]
	public class RecruitSoldierInfo : IExtensible
	{
		public RecruitSoldierInfo() {}
		
		/// <summary>
		/// heroId is a long and count an int; both default to 0 and are omitted at that value. A
		/// count of -1 would cost ten bytes under TwosComplement.
		/// </summary>
		private long _heroId = default(long);
		[ProtoMember(1, IsRequired = false, Name=@"heroId", DataFormat = DataFormat.TwosComplement)]
		[System.ComponentModel.DefaultValue(default(long))]
		public long heroId
		{
			get { return _heroId; }
			set { _heroId = value; }
		}
		private int _count = default(int);
		[ProtoMember(2, IsRequired = false, Name=@"count", DataFormat = DataFormat.TwosComplement)]
		[System.ComponentModel.DefaultValue(default(int))]
		public int count
		{
			get { return _count; }
			set { _count = value; }
		}
		private IExtension extensionObject;
		IExtension IExtensible.GetExtensionObject(bool createIfMissing)
		{ return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
	}
}
