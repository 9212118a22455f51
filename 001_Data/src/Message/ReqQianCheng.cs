using System;
using ProtoBuf;

namespace Message
{
	/// <summary>
	/// A protobuf-net request with message number 101171 that carries a single city id. A city id
	/// of 0 equals the default and is omitted.
	/// </summary>
	[ProtoContract(Name=@"ReqQianCheng")]
	[Serializable]
	public class ReqQianCheng : IExtensible
	{
		public ReqQianCheng() {}
		
		private int _cityId = default(int);
		[ProtoMember(1, IsRequired = false, Name=@"cityId", DataFormat = DataFormat.TwosComplement)]
		[System.ComponentModel.DefaultValue(default(int))]
		public int cityId
		{
			get { return _cityId; }
			set { _cityId = value; }
		}
		private IExtension extensionObject;
		IExtension IExtensible.GetExtensionObject(bool createIfMissing)
		{ return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
		
		[ProtoContract(Name=@"MsgID")]
		public enum MsgID
		{
			
			[ProtoEnum(Name=@"eMsgID", Value=101171)]
			eMsgID = 101171
		}
	}
}
