/*
 * Protobuf-net contract that holds an int taxNum and a long taxTime. TaxViewInfo.taxInfoList uses
 * it as its element type.
 */
using System;
using ProtoBuf;

namespace Message
{
	[ProtoContract(Name=@"TaxInfo")]
	[Serializable]
	public class TaxInfo : IExtensible
	{
		public TaxInfo() {}
		
		private int _taxNum = default(int);
		[ProtoMember(1, IsRequired = false, Name=@"taxNum", DataFormat = DataFormat.TwosComplement)]
		[System.ComponentModel.DefaultValue(default(int))]
		public int taxNum
		{
			get { return _taxNum; }
			set { _taxNum = value; }
		}
		/// <summary>
		/// Zero is the DefaultValue, so a zero time is skipped when written and a missing field
		/// reads back as 0.
		/// </summary>
		private long _taxTime = default(long);
		[ProtoMember(2, IsRequired = false, Name=@"taxTime", DataFormat = DataFormat.TwosComplement)]
		[System.ComponentModel.DefaultValue(default(long))]
		public long taxTime
		{
			get { return _taxTime; }
			set { _taxTime = value; }
		}
		private IExtension extensionObject;
		IExtension IExtensible.GetExtensionObject(bool createIfMissing)
		{ return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
	}
}
