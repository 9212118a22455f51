using System;
using ProtoBuf;

namespace Message
{
	/// <summary>
	/// A protobuf-net request with message number 101302 that carries a single report type number.
	/// </summary>
	[ProtoContract(Name=@"ReqMarkReportRead")]
	[Serializable]
	public class ReqMarkReportRead : IExtensible
	{
		public ReqMarkReportRead() {}
		
		/// <summary>
		/// This field is marked required and has no DefaultValue, so protobuf-net writes it even
		/// when it is 0.
		/// </summary>
		private int _type;
		[ProtoMember(1, IsRequired = true, Name=@"type", DataFormat = DataFormat.TwosComplement)]
		public int type
		{
			get { return _type; }
			set { _type = value; }
		}
		private IExtension extensionObject;
		IExtension IExtensible.GetExtensionObject(bool createIfMissing)
		{ return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
		
		[ProtoContract(Name=@"MsgID")]
		public enum MsgID
		{
			
			[ProtoEnum(Name=@"eMsgID", Value=101302)]
			eMsgID = 101302
		}
	}
}
