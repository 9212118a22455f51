/*
 * Returns a single optional integer res under message id 101120.
 */
using System;
using ProtoBuf;

namespace Message
{
	[ProtoContract(Name=@"ResLogin")]
	[Serializable]
	public class ResLogin : IExtensible
	{
		public ResLogin() {}
		
		/// <summary>
		/// A res of 0 matches the default and is not written, so a reply carrying 0 has an empty
		/// body and reads back as 0.
		/// </summary>
		private int _res = default(int);
		[ProtoMember(1, IsRequired = false, Name=@"res", DataFormat = DataFormat.TwosComplement)]
		[System.ComponentModel.DefaultValue(default(int))]
		public int res
		{
			get { return _res; }
			set { _res = value; }
		}
		private IExtension extensionObject;
		IExtension IExtensible.GetExtensionObject(bool createIfMissing)
		{ return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
		
		[ProtoContract(Name=@"MsgID")]
		public enum MsgID
		{
			
			[ProtoEnum(Name=@"eMsgID", Value=101120)]
			eMsgID = 101120
		}
	}
}
