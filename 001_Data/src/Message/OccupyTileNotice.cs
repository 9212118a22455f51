/*
 * Announces a tile at coord, together with its tileType, under message number 800104.
 */
using System;
using ProtoBuf;

namespace Message
{
	[ProtoContract(Name=@"OccupyTileNotice")]
	[Serializable]
	public class OccupyTileNotice : IExtensible
	{
		public OccupyTileNotice() {}
		
		/// <summary>
		/// The Point is nested as length-delimited field 1 and stays null when omitted, so reading
		/// coord.x needs a null check first.
		/// </summary>
		private Point _coord = null;
		[ProtoMember(1, IsRequired = false, Name=@"coord", DataFormat = DataFormat.Default)]
		[System.ComponentModel.DefaultValue(null)]
		public Point coord
		{
			get { return _coord; }
			set { _coord = value; }
		}
		/// <summary>
		/// tileType is a raw int, and a value of 0 is not sent.
		/// </summary>
		private int _tileType = default(int);
		[ProtoMember(2, IsRequired = false, Name=@"tileType", DataFormat = DataFormat.TwosComplement)]
		[System.ComponentModel.DefaultValue(default(int))]
		public int tileType
		{
			get { return _tileType; }
			set { _tileType = value; }
		}
		private IExtension extensionObject;
		IExtension IExtensible.GetExtensionObject(bool createIfMissing)
		{ return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
		
		[ProtoContract(Name=@"MsgID")]
		public enum MsgID
		{
			
			[ProtoEnum(Name=@"eMsgID", Value=800104)]
			eMsgID = 800104
		}
	}
}
