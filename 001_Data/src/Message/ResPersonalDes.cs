/*
 * Reply with a required bool result and a required string des, paired with the number 101104 by
 * the nested enum.
 */
using System;
using ProtoBuf;

namespace Message
{
	[ProtoContract(Name=@"ResPersonalDes")]
	[Serializable]
	public class ResPersonalDes : IExtensible
	{
		public ResPersonalDes() {}
		
		/// <summary>
		/// The bool is a one-byte varint, and because the field is required, false is still sent as
		/// a 0.
		/// </summary>
		private bool _result;
		[ProtoMember(1, IsRequired = true, Name=@"result", DataFormat = DataFormat.Default)]
		public bool result
		{
			get { return _result; }
			set { _result = value; }
		}
		private string _des;
		[ProtoMember(2, IsRequired = true, Name=@"des", DataFormat = DataFormat.Default)]
		public string des
		{
			get { return _des; }
			set { _des = value; }
		}
		private IExtension extensionObject;
		IExtension IExtensible.GetExtensionObject(bool createIfMissing)
		{ return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
		
	  [ProtoContract(Name=@"MsgID")]
		public enum MsgID
		{
			
			[ProtoEnum(Name=@"eMsgID", Value=101104)]
			eMsgID = 101104
		}
	}
}
