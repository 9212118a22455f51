/*
 * Pairs an OccupyUnion with a redeemDeadline under message number 800130.
 */
using System;
using ProtoBuf;

namespace Message
{
	[ProtoContract(Name=@"OccupyUnionNotice")]
	[Serializable]
	public class OccupyUnionNotice : IExtensible
	{
		public OccupyUnionNotice() {}
		
		/// <summary>
		/// occupyUnion stays null unless the sender set it, since a null sub-message is not
		/// written.
		/// </summary>
		private OccupyUnion _occupyUnion = null;
		[ProtoMember(1, IsRequired = false, Name=@"occupyUnion", DataFormat = DataFormat.Default)]
		[System.ComponentModel.DefaultValue(null)]
		public OccupyUnion occupyUnion
		{
			get { return _occupyUnion; }
			set { _occupyUnion = value; }
		}
		/// <summary>
		/// A redeemDeadline of 0 is omitted on the wire. Receivers therefore see 0 both for an
		/// explicit zero and for no deadline at all.
		/// </summary>
		private long _redeemDeadline = default(long);
		[ProtoMember(2, IsRequired = false, Name=@"redeemDeadline", DataFormat = DataFormat.TwosComplement)]
		[System.ComponentModel.DefaultValue(default(long))]
		public long redeemDeadline
		{
			get { return _redeemDeadline; }
			set { _redeemDeadline = value; }
		}
		private IExtension extensionObject;
		IExtension IExtensible.GetExtensionObject(bool createIfMissing)
		{ return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
		
		[ProtoContract(Name=@"MsgID")]
		public enum MsgID
		{
			
			[ProtoEnum(Name=@"eMsgID", Value=800130)]
			eMsgID = 800130
		}
	}
}
