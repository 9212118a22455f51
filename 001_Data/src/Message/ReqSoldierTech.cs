/*
 * Sends one optional techId as protobuf field 1, with message id 101179 held in the nested MsgID
 * enum.
 */
using System;
using ProtoBuf;

namespace Message
{
	[ProtoContract(Name=@"ReqSoldierTech")]
	[Serializable]
	public class ReqSoldierTech : IExtensible
	{
		public ReqSoldierTech() {}
		
		private int _techId = default(int);
		/// <summary>
		/// A techId of 0 equals the declared default, so it is not written and reads back as 0 when
		/// absent. A negative id is still encoded as a ten-byte varint.
		/// </summary>
		[ProtoMember(1, IsRequired = false, Name=@"techId", DataFormat = DataFormat.TwosComplement)]
		[System.ComponentModel.DefaultValue(default(int))]
		public int techId
		{
			get { return _techId; }
			set { _techId = value; }
		}
		private IExtension extensionObject;
		IExtension IExtensible.GetExtensionObject(bool createIfMissing)
		{ return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
		
		[ProtoContract(Name=@"MsgID")]
		public enum MsgID
		{
			
			[ProtoEnum(Name=@"eMsgID", Value=101179)]
			eMsgID = 101179
		}
	}
}
