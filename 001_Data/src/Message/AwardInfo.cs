/*
 * Protobuf-net message pairing an award id with an int status; Activity carries a list of these.
 */
using System;
using ProtoBuf;

namespace Message
{
	[ProtoContract(Name=@"AwardInfo")]
	[Serializable]
	public class AwardInfo : IExtensible
	{
		public AwardInfo() {}
		
		private int _awardId = default(int);
		[ProtoMember(1, IsRequired = false, Name=@"awardId", DataFormat = DataFormat.TwosComplement)]
		[System.ComponentModel.DefaultValue(default(int))]
		public int awardId
		{
			get { return _awardId; }
			set { _awardId = value; }
		}
		/// <summary>
		/// status is a bare int with default 0, so a value of 0 is never sent and an absent one
		/// reads as 0.
		/// </summary>
		private int _status = default(int);
		[ProtoMember(2, IsRequired = false, Name=@"status", DataFormat = DataFormat.TwosComplement)]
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
