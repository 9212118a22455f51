/*
 * Sends a list of MapTileInfo entries as one protobuf-net notice with its own nested MsgID
 * constant.
 */
using System;
using ProtoBuf;

namespace Message
{
	[ProtoContract(Name=@"MapTiledNotice")]
	[Serializable]
	public class MapTiledNotice : IExtensible
	{
		public MapTiledNotice() {}
		
		/// <summary>
		/// The list has no setter, so reads add to this instance's list, one tag-1 entry per tile.
		/// </summary>
		private readonly System.Collections.Generic.List<MapTileInfo> _tiledInfoList = new System.Collections.Generic.List<MapTileInfo>();
		[ProtoMember(1, Name=@"tiledInfoList", DataFormat = DataFormat.Default)]
		public System.Collections.Generic.List<MapTileInfo> tiledInfoList
		{
			get { return _tiledInfoList; }
		}
		
		private IExtension extensionObject;
		IExtension IExtensible.GetExtensionObject(bool createIfMissing)
		{ return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
		
		[ProtoContract(Name=@"MsgID")]
		public enum MsgID
		{
			
			[ProtoEnum(Name=@"eMsgID", Value=800125)]
			eMsgID = 800125
		}
	}
}
