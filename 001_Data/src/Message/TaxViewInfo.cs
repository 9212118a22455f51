/*
 * Protobuf-net contract that groups a list of TaxInfo with two int counters and a long time.
 * TaxNotice carries it as its only payload field.
 */
using System;
using ProtoBuf;

namespace Message
{
	[ProtoContract(Name=@"TaxViewInfo")]
	[Serializable]
	public class TaxViewInfo : IExtensible
	{
		public TaxViewInfo() {}
		
		/// <summary>
		/// Readonly list under tag 1 with no setter. Decoding appends each TaxInfo in wire order.
		/// </summary>
		private readonly System.Collections.Generic.List<TaxInfo> _taxInfoList = new System.Collections.Generic.List<TaxInfo>();
		[ProtoMember(1, Name=@"taxInfoList", DataFormat = DataFormat.Default)]
		public System.Collections.Generic.List<TaxInfo> taxInfoList
		{
			get { return _taxInfoList; }
		}
		
		/// <summary>
		/// Fields 2 and 3 are ints with DefaultValue 0, so zero counts are not written and read
		/// back as 0.
		/// </summary>
		private int _curTaxCityNum = default(int);
		[ProtoMember(2, IsRequired = false, Name=@"curTaxCityNum", DataFormat = DataFormat.TwosComplement)]
		[System.ComponentModel.DefaultValue(default(int))]
		public int curTaxCityNum
		{
			get { return _curTaxCityNum; }
			set { _curTaxCityNum = value; }
		}
		private int _curTaxNPCNum = default(int);
		[ProtoMember(3, IsRequired = false, Name=@"curTaxNPCNum", DataFormat = DataFormat.TwosComplement)]
		[System.ComponentModel.DefaultValue(default(int))]
		public int curTaxNPCNum
		{
			get { return _curTaxNPCNum; }
			set { _curTaxNPCNum = value; }
		}
		/// <summary>
		/// Tag 4 identifies this field on the wire, so changing the tag breaks existing readers and
		/// writers.
		/// </summary>
		private long _LastTaxTime = default(long);
		[ProtoMember(4, IsRequired = false, Name=@"LastTaxTime", DataFormat = DataFormat.TwosComplement)]
		[System.ComponentModel.DefaultValue(default(long))]
		public long LastTaxTime
		{
			get { return _LastTaxTime; }
			set { _LastTaxTime = value; }
		}
		private IExtension extensionObject;
		IExtension IExtensible.GetExtensionObject(bool createIfMissing)
		{ return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
	}
}
