/*
 * Holds an x, y and starId triple as a protobuf message. OccupyTileNotice and RectPoint nest it as
 * a sub-message.
 */
using System;
using ProtoBuf;

namespace Message
{
	[ProtoContract(Name=@"Point")]
	[Serializable]
	public class Point : IExtensible
	{
		public Point() {}
		
		/// <summary>
		/// Each coordinate is a TwosComplement varint, so 300 takes two bytes and -1 takes ten. A
		/// zero coordinate is not sent at all and reads back as 0.
		/// </summary>
		private int _x = default(int);
		[ProtoMember(1, IsRequired = false, Name=@"x", DataFormat = DataFormat.TwosComplement)]
		[System.ComponentModel.DefaultValue(default(int))]
		public int x
		{
			get { return _x; }
			set { _x = value; }
		}
		private int _y = default(int);
		[ProtoMember(2, IsRequired = false, Name=@"y", DataFormat = DataFormat.TwosComplement)]
		[System.ComponentModel.DefaultValue(default(int))]
		public int y
		{
			get { return _y; }
			set { _y = value; }
		}
		private int _starId = default(int);
		[ProtoMember(3, IsRequired = false, Name=@"starId", DataFormat = DataFormat.TwosComplement)]
		[System.ComponentModel.DefaultValue(default(int))]
		public int starId
		{
			get { return _starId; }
			set { _starId = value; }
		}
		private IExtension extensionObject;
		IExtension IExtensible.GetExtensionObject(bool createIfMissing)
		{ return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
	}
}
