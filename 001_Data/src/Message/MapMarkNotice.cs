/*
 * Sends a list of MapMark entries together with a DataHandleType as one protobuf-net notice.
 */
using System;
using ProtoBuf;

namespace Message
{
	[ProtoContract(Name=@"MapMarkNotice")]
	[Serializable]
	public class MapMarkNotice : IExtensible
	{
		public MapMarkNotice() {}
		
		/// <summary>
		/// markList is tag 1 and type is tag 2. The order of fields in the class does not change
		/// the tag numbers that identify them on the wire.
		/// </summary>
		private readonly System.Collections.Generic.List<MapMark> _markList = new System.Collections.Generic.List<MapMark>();
		[ProtoMember(1, Name=@"markList", DataFormat = DataFormat.Default)]
		public System.Collections.Generic.List<MapMark> markList
		{
			get { return _markList; }
		}
		
		/// <summary>
		/// type is initialized to add and is omitted when it is add. A notice that leaves it unset
		/// reads back as add.
		/// </summary>
		private DataHandleType _type = DataHandleType.add;
		[ProtoMember(2, IsRequired = false, Name=@"type", DataFormat = DataFormat.TwosComplement)]
		[System.ComponentModel.DefaultValue(DataHandleType.add)]
		public DataHandleType type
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
			
			[ProtoEnum(Name=@"eMsgID", Value=800124)]
			eMsgID = 800124
		}
	}
}
