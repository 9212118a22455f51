/*
 * Protobuf-net notice, id 800105, carrying a snapshot of the role's basic values: three VLimit
 * sub-messages alongside plain int and long counters. Scalar fields left at 0 are not written and
 * read back as 0, so the receiver cannot tell an explicit 0 from an absent field.
 */
using System;
using ProtoBuf;

namespace Message
{
	[ProtoContract(Name=@"BasicRoleDataNotice")]
	[Serializable]
	public class BasicRoleDataNotice : IExtensible
	{
		public BasicRoleDataNotice() {}
		
		/// <summary>
		/// The VLimit fields default to null; any of decree_limit, prestige or land can be missing,
		/// so each needs a null check.
		/// </summary>
		private VLimit _decree_limit = null;
		[ProtoMember(1, IsRequired = false, Name=@"decree_limit", DataFormat = DataFormat.Default)]
		[System.ComponentModel.DefaultValue(null)]
		public VLimit decree_limit
		{
			get { return _decree_limit; }
			set { _decree_limit = value; }
		}
		private int _forces = default(int);
		[ProtoMember(2, IsRequired = false, Name=@"forces", DataFormat = DataFormat.TwosComplement)]
		[System.ComponentModel.DefaultValue(default(int))]
		public int forces
		{
			get { return _forces; }
			set { _forces = value; }
		}
		private VLimit _prestige = null;
		[ProtoMember(3, IsRequired = false, Name=@"prestige", DataFormat = DataFormat.Default)]
		[System.ComponentModel.DefaultValue(null)]
		public VLimit prestige
		{
			get { return _prestige; }
			set { _prestige = value; }
		}
		private VLimit _land = null;
		[ProtoMember(4, IsRequired = false, Name=@"land", DataFormat = DataFormat.Default)]
		[System.ComponentModel.DefaultValue(null)]
		public VLimit land
		{
			get { return _land; }
			set { _land = value; }
		}
		private int _skillExp = default(int);
		[ProtoMember(5, IsRequired = false, Name=@"skillExp", DataFormat = DataFormat.TwosComplement)]
		[System.ComponentModel.DefaultValue(default(int))]
		public int skillExp
		{
			get { return _skillExp; }
			set { _skillExp = value; }
		}
		/// <summary>
		/// decreeRecoveTime is a long while the counters are int, so it keeps its full 64-bit range
		/// on the wire.
		/// </summary>
		private long _decreeRecoveTime = default(long);
		[ProtoMember(6, IsRequired = false, Name=@"decreeRecoveTime", DataFormat = DataFormat.TwosComplement)]
		[System.ComponentModel.DefaultValue(default(long))]
		public long decreeRecoveTime
		{
			get { return _decreeRecoveTime; }
			set { _decreeRecoveTime = value; }
		}
		private int _buyDecreeRemainCount = default(int);
		[ProtoMember(7, IsRequired = false, Name=@"buyDecreeRemainCount", DataFormat = DataFormat.TwosComplement)]
		[System.ComponentModel.DefaultValue(default(int))]
		public int buyDecreeRemainCount
		{
			get { return _buyDecreeRemainCount; }
			set { _buyDecreeRemainCount = value; }
		}
		private int _oldMaxForces = default(int);
		[ProtoMember(8, IsRequired = false, Name=@"oldMaxForces", DataFormat = DataFormat.TwosComplement)]
		[System.ComponentModel.DefaultValue(default(int))]
		public int oldMaxForces
		{
			get { return _oldMaxForces; }
			set { _oldMaxForces = value; }
		}
		private IExtension extensionObject;
		IExtension IExtensible.GetExtensionObject(bool createIfMissing)
		{ return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
		
		[ProtoContract(Name=@"MsgID")]
		public enum MsgID
		{
			
			[ProtoEnum(Name=@"eMsgID", Value=800105)]
			eMsgID = 800105
		}
	}
}
