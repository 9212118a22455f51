/*
 * Protobuf-net contract that wraps a single PowerDetailInfo sub-message at tag 1, with extension
 * storage and a nested MsgID constant.
 */
using System;
using ProtoBuf;

namespace Message
{
	[ProtoContract(Name=@"ResPowerDetail")]
	[Serializable]
	public class ResPowerDetail : IExtensible
	{
		public ResPowerDetail() {}
		
		private PowerDetailInfo _info = null;
		/// <summary>
		/// Starts null, and protobuf-net does not write a null sub-message, so readers must handle
		/// info being null.
		/// </summary>
		[ProtoMember(1, IsRequired = false, Name=@"info", DataFormat = DataFormat.Default)]
		[System.ComponentModel.DefaultValue(null)]
		public PowerDetailInfo info
		{
			get { return _info; }
			set { _info = value; }
		}
		private IExtension extensionObject;
		IExtension IExtensible.GetExtensionObject(bool createIfMissing)
		{ return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
		
		[ProtoContract(Name=@"MsgID")]
		public enum MsgID
		{
			
			[ProtoEnum(Name=@"eMsgID", Value=101170)]
			eMsgID = 101170
		}
	}
}
