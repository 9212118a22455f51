/*
 * A protobuf-net request with message number 101163 that describes one event. It carries ids for
 * the event, user, star and troop, start and end Point messages, start and end times, and a
 * MarchHandleType. Each field is optional, and protobuf-net omits it while it equals its default
 * (0, null, or mapDispatch for the enum).
 */
using System;
using ProtoBuf;

namespace Message
{
	[ProtoContract(Name=@"ReqMarchEvent")]
	[Serializable]
	public class ReqMarchEvent : IExtensible
	{
		public ReqMarchEvent() {}
		
		private long _eventId = default(long);
		[ProtoMember(1, IsRequired = false, Name=@"eventId", DataFormat = DataFormat.TwosComplement)]
		[System.ComponentModel.DefaultValue(default(long))]
		public long eventId
		{
			get { return _eventId; }
			set { _eventId = value; }
		}
		private long _userId = default(long);
		[ProtoMember(2, IsRequired = false, Name=@"userId", DataFormat = DataFormat.TwosComplement)]
		[System.ComponentModel.DefaultValue(default(long))]
		public long userId
		{
			get { return _userId; }
			set { _userId = value; }
		}
		private int _starId = default(int);
		[ProtoMember(3, IsRequired = false, Name=@"starId", DataFormat = DataFormat.TwosComplement)]
		[System.ComponentModel.DefaultValue(default(int))]
		public int starId
		{
			get { return _starId; }
			set { _starId = value; }
		}
		/// <summary>
		/// Both points default to null and are sent as length-prefixed submessages only when
		/// assigned. A missing point therefore arrives as null.
		/// </summary>
		private Point _startPoint = null;
		[ProtoMember(4, IsRequired = false, Name=@"startPoint", DataFormat = DataFormat.Default)]
		[System.ComponentModel.DefaultValue(null)]
		public Point startPoint
		{
			get { return _startPoint; }
			set { _startPoint = value; }
		}
		private Point _endPoint = null;
		[ProtoMember(5, IsRequired = false, Name=@"endPoint", DataFormat = DataFormat.Default)]
		[System.ComponentModel.DefaultValue(null)]
		public Point endPoint
		{
			get { return _endPoint; }
			set { _endPoint = value; }
		}
		/// <summary>
		/// The troop id is an int32, while the event and user ids above are 64-bit.
		/// </summary>
		private int _troopId = default(int);
		[ProtoMember(6, IsRequired = false, Name=@"troopId", DataFormat = DataFormat.TwosComplement)]
		[System.ComponentModel.DefaultValue(default(int))]
		public int troopId
		{
			get { return _troopId; }
			set { _troopId = value; }
		}
		/// <summary>
		/// startTime and endTime are 64-bit varints with no unit fixed here. Nothing in this class
		/// checks that endTime follows startTime.
		/// </summary>
		private long _startTime = default(long);
		[ProtoMember(7, IsRequired = false, Name=@"startTime", DataFormat = DataFormat.TwosComplement)]
		[System.ComponentModel.DefaultValue(default(long))]
		public long startTime
		{
			get { return _startTime; }
			set { _startTime = value; }
		}
		private long _endTime = default(long);
		[ProtoMember(8, IsRequired = false, Name=@"endTime", DataFormat = DataFormat.TwosComplement)]
		[System.ComponentModel.DefaultValue(default(long))]
		public long endTime
		{
			get { return _endTime; }
			set { _endTime = value; }
		}
		/// <summary>
		/// The enum is written as its numeric value. Because mapDispatch is the default, a request
		/// of that type sends no field 9, and the reader falls back to mapDispatch. Changing this
		/// default would change what an absent field means.
		/// </summary>
		private MarchHandleType _type = MarchHandleType.mapDispatch;
		[ProtoMember(9, IsRequired = false, Name=@"type", DataFormat = DataFormat.TwosComplement)]
		[System.ComponentModel.DefaultValue(MarchHandleType.mapDispatch)]
		public MarchHandleType type
		{
			get { return _type; }
			set { _type = value; }
		}
		private IExtension extensionObject;
		IExtension IExtensible.GetExtensionObject(bool createIfMissing)
		{ return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
		
		[ProtoContract(Name=@"MsgID")]
		public enum MsgID
		{
			
			[ProtoEnum(Name=@"eMsgID", Value=101163)]
			eMsgID = 101163
		}
	}
}
