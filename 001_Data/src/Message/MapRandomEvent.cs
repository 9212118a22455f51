/*
 * Describes one random map event as a protobuf-net message: an integer cId, a Point coordinate and
 * a 64-bit end time. MapRandomEventNotice carries a list of these events.
 */
using System;
using ProtoBuf;

namespace Message
{
	[ProtoContract(Name=@"MapRandomEvent")]
	[Serializable]
	public class MapRandomEvent : IExtensible
	{
		public MapRandomEvent() {}
		
		private int _cId = default(int);
		[ProtoMember(1, IsRequired = false, Name=@"cId", DataFormat = DataFormat.TwosComplement)]
		[System.ComponentModel.DefaultValue(default(int))]
		public int cId
		{
			get { return _cId; }
			set { _cId = value; }
		}
		/// <summary>
		/// coord stays null when tag 2 is absent, so readers cannot assume a position is present.
		/// </summary>
		private Point _coord = null;
		[ProtoMember(2, IsRequired = false, Name=@"coord", DataFormat = DataFormat.Default)]
		[System.ComponentModel.DefaultValue(null)]
		public Point coord
		{
			get { return _coord; }
			set { _coord = value; }
		}
		private long _endTime = default(long);
		[ProtoMember(3, IsRequired = false, Name=@"endTime", DataFormat = DataFormat.TwosComplement)]
		[System.ComponentModel.DefaultValue(default(long))]
		public long endTime
		{
			get { return _endTime; }
			set { _endTime = value; }
		}
		private IExtension extensionObject;
		IExtension IExtensible.GetExtensionObject(bool createIfMissing)
		{ return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
	}
}
