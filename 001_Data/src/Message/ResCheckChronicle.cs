/*
 * Returns two repeated lists, GalaxyInfo entries under tag 1 and PlanetInfo entries under tag 2,
 * under message id 101208.
 */
using System;
using ProtoBuf;

namespace Message
{
	[ProtoContract(Name=@"ResCheckChronicle")]
	[Serializable]
	public class ResCheckChronicle : IExtensible
	{
		public ResCheckChronicle() {}
		
		/// <summary>
		/// Both lists start empty and have no setter. protobuf-net fills them by appending, so
		/// merging into an existing instance adds to entries that are already there.
		/// </summary>
		private readonly System.Collections.Generic.List<GalaxyInfo> _galaxyInfo = new System.Collections.Generic.List<GalaxyInfo>();
		[ProtoMember(1, Name=@"galaxyInfo", DataFormat = DataFormat.Default)]
		public System.Collections.Generic.List<GalaxyInfo> galaxyInfo
		{
			get { return _galaxyInfo; }
		}
		
		private readonly System.Collections.Generic.List<PlanetInfo> _starInfoList = new System.Collections.Generic.List<PlanetInfo>();
		[ProtoMember(2, Name=@"starInfoList", DataFormat = DataFormat.Default)]
		public System.Collections.Generic.List<PlanetInfo> starInfoList
		{
			get { return _starInfoList; }
		}
		
		private IExtension extensionObject;
		IExtension IExtensible.GetExtensionObject(bool createIfMissing)
		{ return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
		
		[ProtoContract(Name=@"MsgID")]
		public enum MsgID
		{
			
			[ProtoEnum(Name=@"eMsgID", Value=101208)]
			eMsgID = 101208
		}
	}
}
