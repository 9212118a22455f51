/*
 * Describes one union as a protobuf message: its id, job type, remaining cd time and name, plus
 * lists of mark infos and of bad and friend union ids. A scalar that is absent from the stream
 * keeps its initializer, and the serializer fills the lists in place.
 */
using System;
using ProtoBuf;

namespace Message
{
	[ProtoContract(Name=@"MyUnion")]
	[Serializable]
	public class MyUnion : IExtensible
	{
		public MyUnion() {}
		
		private long _unionId = default(long);
		[ProtoMember(1, IsRequired = false, Name=@"unionId", DataFormat = DataFormat.TwosComplement)]
		[System.ComponentModel.DefaultValue(default(long))]
		public long unionId
		{
			get { return _unionId; }
			set { _unionId = value; }
		}
		/// <summary>
		/// The list is readonly and has no setter, so deserializing adds each incoming
		/// UnionMarkInfo to this same list. Reading into a reused instance appends to what the list
		/// already holds.
		/// </summary>
		private readonly System.Collections.Generic.List<UnionMarkInfo> _markInfoList = new System.Collections.Generic.List<UnionMarkInfo>();
		[ProtoMember(2, Name=@"markInfoList", DataFormat = DataFormat.Default)]
		public System.Collections.Generic.List<UnionMarkInfo> markInfoList
		{
			get { return _markInfoList; }
		}
		
		/// <summary>
		/// The initializer and DefaultValue must both be leader. A leader value is not written, and
		/// a reader that sees no field 3 keeps this initializer.
		/// </summary>
		private UnionJobType _unionJobType = UnionJobType.leader;
		[ProtoMember(3, IsRequired = false, Name=@"unionJobType", DataFormat = DataFormat.TwosComplement)]
		[System.ComponentModel.DefaultValue(UnionJobType.leader)]
		public UnionJobType unionJobType
		{
			get { return _unionJobType; }
			set { _unionJobType = value; }
		}
		private long _cdRemainTime = default(long);
		[ProtoMember(4, IsRequired = false, Name=@"cdRemainTime", DataFormat = DataFormat.TwosComplement)]
		[System.ComponentModel.DefaultValue(default(long))]
		public long cdRemainTime
		{
			get { return _cdRemainTime; }
			set { _cdRemainTime = value; }
		}
		/// <summary>
		/// The list is not packed, so each id goes out with its own field-5 key. A negative id
		/// costs ten bytes under TwosComplement.
		/// </summary>
		private readonly System.Collections.Generic.List<long> _badUnionIdList = new System.Collections.Generic.List<long>();
		[ProtoMember(5, Name=@"badUnionIdList", DataFormat = DataFormat.TwosComplement)]
		public System.Collections.Generic.List<long> badUnionIdList
		{
			get { return _badUnionIdList; }
		}
		
		private readonly System.Collections.Generic.List<long> _friendUnionIdList = new System.Collections.Generic.List<long>();
		[ProtoMember(6, Name=@"friendUnionIdList", DataFormat = DataFormat.TwosComplement)]
		public System.Collections.Generic.List<long> friendUnionIdList
		{
			get { return _friendUnionIdList; }
		}
		
		private string _unionName = "";
		[ProtoMember(7, IsRequired = false, Name=@"unionName", DataFormat = DataFormat.Default)]
		[System.ComponentModel.DefaultValue("")]
		public string unionName
		{
			get { return _unionName; }
			set { _unionName = value; }
		}
		private IExtension extensionObject;
		IExtension IExtensible.GetExtensionObject(bool createIfMissing)
		{ return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
	}
}
