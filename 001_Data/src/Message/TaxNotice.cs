/*
 * Wire message that carries one TaxViewInfo. A nested MsgID enum holds the single value 800141.
 */
using System;
using ProtoBuf;

namespace Message
{
	[ProtoContract(Name=@"TaxNotice")]
	[Serializable]
	public class TaxNotice : IExtensible
	{
		public TaxNotice() {}
		
		/// <summary>
		/// Null until assigned, and null again after decoding a message without field 1, so readers
		/// must check it.
		/// </summary>
		private TaxViewInfo _taxViewInfo = null;
		[ProtoMember(1, IsRequired = false, Name=@"taxViewInfo", DataFormat = DataFormat.Default)]
		[System.ComponentModel.DefaultValue(null)]
		public TaxViewInfo taxViewInfo
		{
			get { return _taxViewInfo; }
			set { _taxViewInfo = value; }
		}
		private IExtension extensionObject;
		IExtension IExtensible.GetExtensionObject(bool createIfMissing)
		{ return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
		
		[ProtoContract(Name=@"MsgID")]
		public enum MsgID
		{
			
			[ProtoEnum(Name=@"eMsgID", Value=800141)]
			eMsgID = 800141
		}
	}
}
