/*
 * Sends a list of MapRandomEvent entries with a DataHandleType as one protobuf-net notice,
 * carrying its own nested MsgID constant.
 */
using System;
using ProtoBuf;

namespace Message
{
	[ProtoContract(Name=@"MapRandomEventNotice")]
	[Serializable]
	public class MapRandomEventNotice : IExtensible
	{
		public MapRandomEventNotice() {}
		
		/// <summary>
		/// handleType defaults to add on both the initializer and the attribute, and the two must
		/// agree. add is not written, so it is restored only by the initializer.
		/// </summary>
		private DataHandleType _handleType = DataHandleType.add;
		[ProtoMember(1, IsRequired = false, Name=@"handleType", DataFormat = DataFormat.TwosComplement)]
		[System.ComponentModel.DefaultValue(DataHandleType.add)]
		public DataHandleType handleType
		{
			get { return _handleType; }
			set { _handleType = value; }
		}
		private readonly System.Collections.Generic.List<MapRandomEvent> _list = new System.Collections.Generic.List<MapRandomEvent>();
		[ProtoMember(2, Name=@"list", DataFormat = DataFormat.Default)]
		public System.Collections.Generic.List<MapRandomEvent> list
		{
			get { return _list; }
		}
		
		private IExtension extensionObject;
		IExtension IExtensible.GetExtensionObject(bool createIfMissing)
		{ return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
		
		[ProtoContract(Name=@"MsgID")]
		public enum MsgID
		{
			
			[ProtoEnum(Name=@"eMsgID", Value=800106)]
			eMsgID = 800106
		}
	}
}
