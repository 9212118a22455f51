/*
 * Protobuf-net request that describes an action at a map position, numbered 101117. It carries
 * ids, a Point, a handling type, a name and an event id. Every field is optional and is skipped on
 * the wire while it equals its default.
 */
using System;
using ProtoBuf;

namespace Message
{
	[ProtoContract(Name=@"ReqBuildCommand")]
	[Serializable]
	public class ReqBuildCommand : IExtensible
	{
		public ReqBuildCommand() {}
		
		private int _starId = default(int);
		[ProtoMember(1, IsRequired = false, Name=@"starId", DataFormat = DataFormat.TwosComplement)]
		[System.ComponentModel.DefaultValue(default(int))]
		public int starId
		{
			get { return _starId; }
			set { _starId = value; }
		}
		/// <summary>
		/// Point is encoded as a nested length-prefixed message. While this stays null, no field 2
		/// is written at all.
		/// </summary>
		private Point _point = null;
		[ProtoMember(2, IsRequired = false, Name=@"point", DataFormat = DataFormat.Default)]
		[System.ComponentModel.DefaultValue(null)]
		public Point point
		{
			get { return _point; }
			set { _point = value; }
		}
		private long _userId = default(long);
		[ProtoMember(3, IsRequired = false, Name=@"userId", DataFormat = DataFormat.TwosComplement)]
		[System.ComponentModel.DefaultValue(default(long))]
		public long userId
		{
			get { return _userId; }
			set { _userId = value; }
		}
		private int _buildCId = default(int);
		[ProtoMember(4, IsRequired = false, Name=@"buildCId", DataFormat = DataFormat.TwosComplement)]
		[System.ComponentModel.DefaultValue(default(int))]
		public int buildCId
		{
			get { return _buildCId; }
			set { _buildCId = value; }
		}
		/// <summary>
		/// The default is handlebuild rather than whatever enum member is zero. A handlebuild
		/// request therefore omits field 5, and any reader missing field 5 treats it as
		/// handlebuild.
		/// </summary>
		private MapBuildHandleType _type = MapBuildHandleType.handlebuild;
		[ProtoMember(5, IsRequired = false, Name=@"type", DataFormat = DataFormat.TwosComplement)]
		[System.ComponentModel.DefaultValue(MapBuildHandleType.handlebuild)]
		public MapBuildHandleType type
		{
			get { return _type; }
			set { _type = value; }
		}
		private string _name = "";
		[ProtoMember(6, IsRequired = false, Name=@"name", DataFormat = DataFormat.Default)]
		[System.ComponentModel.DefaultValue("")]
		public string name
		{
			get { return _name; }
			set { _name = value; }
		}
		/// <summary>
		/// Zero is the default, so a request with no event id and one whose event id is 0 produce
		/// the same bytes.
		/// </summary>
		private long _eventId = default(long);
		[ProtoMember(7, IsRequired = false, Name=@"eventId", DataFormat = DataFormat.TwosComplement)]
		[System.ComponentModel.DefaultValue(default(long))]
		public long eventId
		{
			get { return _eventId; }
			set { _eventId = value; }
		}
		/// <summary>
		/// Holds fields read during deserialization whose tag numbers this class does not declare,
		/// so they can be written out again. It stays null until requested with createIfMissing set
		/// to true.
		/// </summary>
		private IExtension extensionObject;
		IExtension IExtensible.GetExtensionObject(bool createIfMissing)
		{ return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
		
		[ProtoContract(Name=@"MsgID")]
		public enum MsgID
		{
			
			[ProtoEnum(Name=@"eMsgID", Value=101117)]
			eMsgID = 101117
		}
	}
}
