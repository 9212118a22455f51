/*
 * Sends a single endTime under message number 800131. An endTime of 0 is not written, so such a
 * notice arrives with no fields and reads back as 0.
 */
using System;
using ProtoBuf;

namespace Message
{
	[ProtoContract(Name=@"QianChengCDTimeNotice")]
	[Serializable]
	public class QianChengCDTimeNotice : IExtensible
	{
		public QianChengCDTimeNotice() {}
		
		private long _endTime = default(long);
		[ProtoMember(1, IsRequired = false, Name=@"endTime", DataFormat = DataFormat.TwosComplement)]
		[System.ComponentModel.DefaultValue(default(long))]
		public long endTime
		{
			get { return _endTime; }
			set { _endTime = value; }
		}
		private IExtension extensionObject;
		IExtension IExtensible.GetExtensionObject(bool createIfMissing)
		{ return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
		
		[ProtoContract(Name=@"MsgID")]
		public enum MsgID
		{
			
			[ProtoEnum(Name=@"eMsgID", Value=800131)]
			eMsgID = 800131
		}
	}
}
