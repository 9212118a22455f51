/*
 * Protobuf-net contract for one star: an int id, a nested VLimit under field 2 and an int status.
 * Each field is optional and has a default value.
 */
using System;
using ProtoBuf;

namespace Message
{
	[ProtoContract(Name=@"StarInfo")]
	[Serializable]
	public class StarInfo : IExtensible
	{
		public StarInfo() {}
		
		private int _starId = default(int);
		[ProtoMember(1, IsRequired = false, Name=@"starId", DataFormat = DataFormat.TwosComplement)]
		[System.ComponentModel.DefaultValue(default(int))]
		public int starId
		{
			get { return _starId; }
			set { _starId = value; }
		}
		/// <summary>
		/// Null unless set. An absent field 2 decodes to null, so callers must check it before
		/// reading.
		/// </summary>
		private VLimit _bronPointInfo = null;
		[ProtoMember(2, IsRequired = false, Name=@"bronPointInfo", DataFormat = DataFormat.Default)]
		[System.ComponentModel.DefaultValue(null)]
		public VLimit bronPointInfo
		{
			get { return _bronPointInfo; }
			set { _bronPointInfo = value; }
		}
		/// <summary>
		/// An int rather than an enum, so any value can arrive; 0 is also what a missing field
		/// reads as.
		/// </summary>
		private int _status = default(int);
		[ProtoMember(3, IsRequired = false, Name=@"status", DataFormat = DataFormat.TwosComplement)]
		[System.ComponentModel.DefaultValue(default(int))]
		public int status
		{
			get { return _status; }
			set { _status = value; }
		}
		private IExtension extensionObject;
		IExtension IExtensible.GetExtensionObject(bool createIfMissing)
		{ return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
	}
}
