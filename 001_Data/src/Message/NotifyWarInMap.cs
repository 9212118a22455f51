/*
 * Reports a fight on the map as one protobuf message identified by the number 800103. It carries
 * the two entity ids, an x and y position and a starId.
 */
using System;
using ProtoBuf;

namespace Message
{
	[ProtoContract(Name=@"NotifyWarInMap")]
	[Serializable]
	public class NotifyWarInMap : IExtensible
	{
		public NotifyWarInMap() {}
		
		/// <summary>
		/// atkEId and dfdEId are separate long fields 1 and 2. Their default of 0 is never written,
		/// so a 0 on the reading side also covers an absent field.
		/// </summary>
		private long _atkEId = default(long);
		[ProtoMember(1, IsRequired = false, Name=@"atkEId", DataFormat = DataFormat.TwosComplement)]
		[System.ComponentModel.DefaultValue(default(long))]
		public long atkEId
		{
			get { return _atkEId; }
			set { _atkEId = value; }
		}
		private long _dfdEId = default(long);
		[ProtoMember(2, IsRequired = false, Name=@"dfdEId", DataFormat = DataFormat.TwosComplement)]
		[System.ComponentModel.DefaultValue(default(long))]
		public long dfdEId
		{
			get { return _dfdEId; }
			set { _dfdEId = value; }
		}
		/// <summary>
		/// x and y are plain ints rather than a Point, so the coordinates travel as top-level
		/// fields 3 and 4. A negative coordinate takes ten bytes under TwosComplement.
		/// </summary>
		private int _x = default(int);
		[ProtoMember(3, IsRequired = false, Name=@"x", DataFormat = DataFormat.TwosComplement)]
		[System.ComponentModel.DefaultValue(default(int))]
		public int x
		{
			get { return _x; }
			set { _x = value; }
		}
		private int _y = default(int);
		[ProtoMember(4, IsRequired = false, Name=@"y", DataFormat = DataFormat.TwosComplement)]
		[System.ComponentModel.DefaultValue(default(int))]
		public int y
		{
			get { return _y; }
			set { _y = value; }
		}
		private int _starId = default(int);
		[ProtoMember(5, IsRequired = false, Name=@"starId", DataFormat = DataFormat.TwosComplement)]
		[System.ComponentModel.DefaultValue(default(int))]
		public int starId
		{
			get { return _starId; }
			set { _starId = value; }
		}
		private IExtension extensionObject;
		IExtension IExtensible.GetExtensionObject(bool createIfMissing)
		{ return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
		
		[ProtoContract(Name=@"MsgID")]
		public enum MsgID
		{
			
			[ProtoEnum(Name=@"eMsgID", Value=800103)]
			eMsgID = 800103
		}
	}
}
