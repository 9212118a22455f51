/*
 * Notice contract that carries one integer, rewardCount, at tag 1, plus extension storage and a
 * MsgID constant.
 */
using System;
using ProtoBuf;

namespace Message
{
	[ProtoContract(Name=@"RewardCountNotice")]
	[Serializable]
	public class RewardCountNotice : IExtensible
	{
		public RewardCountNotice() {}
		
		private int _rewardCount = default(int);
		/// <summary>
		/// Varint; a count of 0 is the default and is not written, so a missing tag decodes as 0.
		/// </summary>
		[ProtoMember(1, IsRequired = false, Name=@"rewardCount", DataFormat = DataFormat.TwosComplement)]
		[System.ComponentModel.DefaultValue(default(int))]
		public int rewardCount
		{
			get { return _rewardCount; }
			set { _rewardCount = value; }
		}
		private IExtension extensionObject;
		IExtension IExtensible.GetExtensionObject(bool createIfMissing)
		{ return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
		
		[ProtoContract(Name=@"MsgID")]
		public enum MsgID
		{
			
			[ProtoEnum(Name=@"eMsgID", Value=800133)]
			eMsgID = 800133
		}
	}
}
