/*
 * Protobuf-net contract that pairs a string userName with an int num.
 */
using System;
using ProtoBuf;

namespace Message
{
	[ProtoContract(Name=@"SzRank")]
	[Serializable]
	public class SzRank : IExtensible
	{
		public SzRank() {}
		
		/// <summary>
		/// Starts as the empty string, matching its DefaultValue, so an unset name is not written
		/// and reads back as an empty string rather than null.
		/// </summary>
		private string _userName = "";
		[ProtoMember(1, IsRequired = false, Name=@"userName", DataFormat = DataFormat.Default)]
		[System.ComponentModel.DefaultValue("")]
		public string userName
		{
			get { return _userName; }
			set { _userName = value; }
		}
		private int _num = default(int);
		[ProtoMember(2, IsRequired = false, Name=@"num", DataFormat = DataFormat.TwosComplement)]
		[System.ComponentModel.DefaultValue(default(int))]
		public int num
		{
			get { return _num; }
			set { _num = value; }
		}
		private IExtension extensionObject;
		IExtension IExtensible.GetExtensionObject(bool createIfMissing)
		{ return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
	}
}
