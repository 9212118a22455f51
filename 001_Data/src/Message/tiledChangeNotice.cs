/*
 * Protobuf-net contract for server notice 800108, which carries a land limit plus the integers
 * forces and oldMaxForces. All three fields are optional and default to null or zero. MsgIdMap
 * reads the eMsgID value of the nested MsgID enum to pair this class with its number.
 */
using System;
using ProtoBuf;

namespace Message
{
	[ProtoContract(Name=@"tiledChangeNotice")]
	[Serializable]
	public class tiledChangeNotice : IExtensible
	{
		public tiledChangeNotice() {}
		
		private VLimit _land = null;
		[ProtoMember(1, IsRequired = false, Name=@"land", DataFormat = DataFormat.Default)]
		[System.ComponentModel.DefaultValue(null)]
		public VLimit land
		{
			get { return _land; }
			set { _land = value; }
		}
		private int _forces = default(int);
		/// <summary>
		/// TwosComplement writes the int as a plain varint, so a negative value takes ten bytes on
		/// the wire.
		/// </summary>
		[ProtoMember(2, IsRequired = false, Name=@"forces", DataFormat = DataFormat.TwosComplement)]
		[System.ComponentModel.DefaultValue(default(int))]
		public int forces
		{
			get { return _forces; }
			set { _forces = value; }
		}
		private int _oldMaxForces = default(int);
		[ProtoMember(3, IsRequired = false, Name=@"oldMaxForces", DataFormat = DataFormat.TwosComplement)]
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
			
			[ProtoEnum(Name=@"eMsgID", Value=800108)]
			eMsgID = 800108
		}
	}
}
