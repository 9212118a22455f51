/*
 * Request holding a single required user id, numbered 101105; ResResourceBonus, numbered 101106,
 * carries twenty-four resource integers back.
 */
using System;
using ProtoBuf;

namespace Message
{
	[ProtoContract(Name=@"ReqResourceBonus")]
	[Serializable]
	public class ReqResourceBonus : IExtensible
	{
		public ReqResourceBonus() {}
		
		/// <summary>
		/// Being required, the id is written even when zero, as the two bytes 0x08 0x00.
		/// </summary>
		private long _userId;
		[ProtoMember(1, IsRequired = true, Name=@"userId", DataFormat = DataFormat.TwosComplement)]
		public long userId
		{
			get { return _userId; }
			set { _userId = value; }
		}
		private IExtension extensionObject;
		IExtension IExtensible.GetExtensionObject(bool createIfMissing)
		{ return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
		
	  [ProtoContract(Name=@"MsgID")]
		public enum MsgID
		{
			
			[ProtoEnum(Name=@"eMsgID", Value=101105)]
			eMsgID = 101105
		}
	}
}
