/*
 * Sends a count together with one optional WarReport under message number 800128.
 */
using System;
using ProtoBuf;

namespace Message
{
	[ProtoContract(Name=@"NotifyWarReportInfo")]
	[Serializable]
	public class NotifyWarReportInfo : IExtensible
	{
		public NotifyWarReportInfo() {}
		
		/// <summary>
		/// Nothing here ties the value of count to whether a report is present.
		/// </summary>
		private int _count = default(int);
		[ProtoMember(1, IsRequired = false, Name=@"count", DataFormat = DataFormat.TwosComplement)]
		[System.ComponentModel.DefaultValue(default(int))]
		public int count
		{
			get { return _count; }
			set { _count = value; }
		}
		/// <summary>
		/// warReport is null by default and is skipped when null. A receiver therefore gets null
		/// whenever no report was sent and must check before use.
		/// </summary>
		private WarReport _warReport = null;
		[ProtoMember(2, IsRequired = false, Name=@"warReport", DataFormat = DataFormat.Default)]
		[System.ComponentModel.DefaultValue(null)]
		public WarReport warReport
		{
			get { return _warReport; }
			set { _warReport = value; }
		}
		private IExtension extensionObject;
		IExtension IExtensible.GetExtensionObject(bool createIfMissing)
		{ return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
		
		[ProtoContract(Name=@"MsgID")]
		public enum MsgID
		{
			
			[ProtoEnum(Name=@"eMsgID", Value=800128)]
			eMsgID = 800128
		}
	}
}
