/*
 * Returns one optional integer count under message id 101203.
 */
using System;
using ProtoBuf;

namespace Message
{
	[ProtoContract(Name=@"ResConfigReloadCount")]
	[Serializable]
	public class ResConfigReloadCount : IExtensible
	{
		public ResConfigReloadCount() {}
		
		private int _count = default(int);
		/// <summary>
		/// A count of 0 is not written, so a reader cannot tell a zero count from a missing one;
		/// both read as 0.
		/// </summary>
		[ProtoMember(1, IsRequired = false, Name=@"count", DataFormat = DataFormat.TwosComplement)]
		[System.ComponentModel.DefaultValue(default(int))]
		public int count
		{
			get { return _count; }
			set { _count = value; }
		}
		private IExtension extensionObject;
		IExtension IExtensible.GetExtensionObject(bool createIfMissing)
		{ return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
		
		[ProtoContract(Name=@"MsgID")]
		public enum MsgID
		{
			
			[ProtoEnum(Name=@"eMsgID", Value=101203)]
			eMsgID = 101203
		}
	}
}
