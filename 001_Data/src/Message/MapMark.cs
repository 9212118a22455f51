/*
 * Describes one map mark as a protobuf-net message: the star id, a Point position, a name, a
 * MapMarkTypeEnum and an id. MapMarkNotice sends lists of these marks.
 */
using System;
using ProtoBuf;

namespace Message
{
	[ProtoContract(Name=@"MapMark")]
	[Serializable]
	public class MapMark : IExtensible
	{
		public MapMark() {}
		
		private int _starId = default(int);
		[ProtoMember(1, IsRequired = false, Name=@"starId", DataFormat = DataFormat.TwosComplement)]
		[System.ComponentModel.DefaultValue(default(int))]
		public int starId
		{
			get { return _starId; }
			set { _starId = value; }
		}
		private Point _pos = null;
		[ProtoMember(2, IsRequired = false, Name=@"pos", DataFormat = DataFormat.Default)]
		[System.ComponentModel.DefaultValue(null)]
		public Point pos
		{
			get { return _pos; }
			set { _pos = value; }
		}
		private string _name = "";
		[ProtoMember(3, IsRequired = false, Name=@"name", DataFormat = DataFormat.Default)]
		[System.ComponentModel.DefaultValue("")]
		public string name
		{
			get { return _name; }
			set { _name = value; }
		}
		/// <summary>
		/// MapMarkTypeEnum declares only MarkTypeNormal, which matches the DefaultValue. So the
		/// type tag is not written for any mark holding a declared member.
		/// </summary>
		private MapMarkTypeEnum _type = MapMarkTypeEnum.MarkTypeNormal;
		[ProtoMember(4, IsRequired = false, Name=@"type", DataFormat = DataFormat.TwosComplement)]
		[System.ComponentModel.DefaultValue(MapMarkTypeEnum.MarkTypeNormal)]
		public MapMarkTypeEnum type
		{
			get { return _type; }
			set { _type = value; }
		}
		/// <summary>
		/// uId here is a 32-bit int, unlike the 64-bit uId in the event messages. Values above
		/// 2147483647 do not fit.
		/// </summary>
		private int _uId = default(int);
		[ProtoMember(5, IsRequired = false, Name=@"uId", DataFormat = DataFormat.TwosComplement)]
		[System.ComponentModel.DefaultValue(default(int))]
		public int uId
		{
			get { return _uId; }
			set { _uId = value; }
		}
		private IExtension extensionObject;
		IExtension IExtensible.GetExtensionObject(bool createIfMissing)
		{ return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
	}
}
