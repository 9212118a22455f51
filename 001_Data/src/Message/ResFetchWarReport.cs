/*
 * Returns a required type and a required time together with a repeated list of WarReport entries,
 * under message id 101301.
 */
using System;
using ProtoBuf;

namespace Message
{
	[ProtoContract(Name=@"ResFetchWarReport")]
	[Serializable]
	public class ResFetchWarReport : IExtensible
	{
		public ResFetchWarReport() {}
		
		private int _type;
		[ProtoMember(1, IsRequired = true, Name=@"type", DataFormat = DataFormat.TwosComplement)]
		public int type
		{
			get { return _type; }
			set { _type = value; }
		}
		private long _time;
		/// <summary>
		/// Because the field is required, time is written even when it is 0. This class does not
		/// fix the units of time.
		/// </summary>
		[ProtoMember(2, IsRequired = true, Name=@"time", DataFormat = DataFormat.TwosComplement)]
		public long time
		{
			get { return _time; }
			set { _time = value; }
		}
		/// <summary>
		/// The list has no setter and starts empty. Even with zero reports, the message still
		/// carries tags 1 and 2, because those fields are required.
		/// </summary>
		private readonly System.Collections.Generic.List<WarReport> _reports = new System.Collections.Generic.List<WarReport>();
		[ProtoMember(3, Name=@"reports", DataFormat = DataFormat.Default)]
		public System.Collections.Generic.List<WarReport> reports
		{
			get { return _reports; }
		}
		
		private IExtension extensionObject;
		IExtension IExtensible.GetExtensionObject(bool createIfMissing)
		{ return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
		
		[ProtoContract(Name=@"MsgID")]
		public enum MsgID
		{
			
			[ProtoEnum(Name=@"eMsgID", Value=101301)]
			eMsgID = 101301
		}
	}
}
