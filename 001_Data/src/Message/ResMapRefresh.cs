/*
 * Returns a repeated list of MapTileInfo entries under tag 1, with message id 101162.
 */
using System;
using ProtoBuf;

namespace Message
{
	[ProtoContract(Name=@"ResMapRefresh")]
	[Serializable]
	public class ResMapRefresh : IExtensible
	{
		public ResMapRefresh() {}
		
		/// <summary>
		/// The list has no setter and starts empty, so callers add tiles to it. An empty list
		/// encodes to zero bytes and decodes to an empty list.
		/// </summary>
		private readonly System.Collections.Generic.List<MapTileInfo> _mapList = new System.Collections.Generic.List<MapTileInfo>();
		[ProtoMember(1, Name=@"mapList", DataFormat = DataFormat.Default)]
		public System.Collections.Generic.List<MapTileInfo> mapList
		{
			get { return _mapList; }
		}
		
		private IExtension extensionObject;
		IExtension IExtensible.GetExtensionObject(bool createIfMissing)
		{ return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
		
		[ProtoContract(Name=@"MsgID")]
		public enum MsgID
		{
			
			[ProtoEnum(Name=@"eMsgID", Value=101162)]
			eMsgID = 101162
		}
	}
}
