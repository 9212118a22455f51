/*
 * Protobuf-net notice, id 800114, with a single int num field.
 */
using System;
using ProtoBuf;

namespace Message
{
	[ProtoContract(Name=@"BuyResourceNotice")]
	[Serializable]
	public class BuyResourceNotice : IExtensible
	{
		public BuyResourceNotice() {}
		
		/// <summary>
		/// num defaults to 0 and is left off the wire when 0, so an absent field and a 0 look
		/// alike.
		/// </summary>
		private int _num = default(int);
		[ProtoMember(1, IsRequired = false, Name=@"num", DataFormat = DataFormat.TwosComplement)]
		[System.ComponentModel.DefaultValue(default(int))]
		public int num
		{
			get { return _num; }
			set { _num = value; }
		}
		private IExtension extensionObject;
		IExtension IExtensible.GetExtensionObject(bool createIfMissing)
		{ return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
		
		[ProtoContract(Name=@"MsgID")]
		public enum MsgID
		{
			
			[ProtoEnum(Name=@"eMsgID", Value=800114)]
			eMsgID = 800114
		}
	}
}
