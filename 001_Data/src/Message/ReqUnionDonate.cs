/*
 * Carries four optional integer amounts, steel, crystal, h2 and water, as protobuf-net fields 1 to
 * 4 under message id 101187.
 */
using System;
using ProtoBuf;

namespace Message
{
	[ProtoContract(Name=@"ReqUnionDonate")]
	[Serializable]
	public class ReqUnionDonate : IExtensible
	{
		public ReqUnionDonate() {}
		
		private int _steel = default(int);
		/// <summary>
		/// Each amount has a zero default, so only nonzero amounts go on the wire. For example,
		/// steel 500 with the other three at 0 writes only tag 1, and the reader sees 0 for
		/// crystal, h2 and water.
		/// </summary>
		[ProtoMember(1, IsRequired = false, Name=@"steel", DataFormat = DataFormat.TwosComplement)]
		[System.ComponentModel.DefaultValue(default(int))]
		public int steel
		{
			get { return _steel; }
			set { _steel = value; }
		}
		private int _crystal = default(int);
		[ProtoMember(2, IsRequired = false, Name=@"crystal", DataFormat = DataFormat.TwosComplement)]
		[System.ComponentModel.DefaultValue(default(int))]
		public int crystal
		{
			get { return _crystal; }
			set { _crystal = value; }
		}
		private int _h2 = default(int);
		[ProtoMember(3, IsRequired = false, Name=@"h2", DataFormat = DataFormat.TwosComplement)]
		[System.ComponentModel.DefaultValue(default(int))]
		public int h2
		{
			get { return _h2; }
			set { _h2 = value; }
		}
		private int _water = default(int);
		/// <summary>
		/// The tag numbers, not the property names or order, decide how the two sides match fields.
		/// Renumbering tag 4 on one side alone would make water decode as an unknown field.
		/// </summary>
		[ProtoMember(4, IsRequired = false, Name=@"water", DataFormat = DataFormat.TwosComplement)]
		[System.ComponentModel.DefaultValue(default(int))]
		public int water
		{
			get { return _water; }
			set { _water = value; }
		}
		private IExtension extensionObject;
		IExtension IExtensible.GetExtensionObject(bool createIfMissing)
		{ return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
		
		[ProtoContract(Name=@"MsgID")]
		public enum MsgID
		{
			
			[ProtoEnum(Name=@"eMsgID", Value=101187)]
			eMsgID = 101187
		}
	}
}
