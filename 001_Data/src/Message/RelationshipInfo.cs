/*
 * Describes a union by name, level, a VLimit member field, shengwang, relation type, starId and
 * union id. Scalars fall back to their initializers when absent, and member stays null unless it
 * was sent.
 */
using System;
using ProtoBuf;

namespace Message
{
	[ProtoContract(Name=@"RelationshipInfo")]
	[Serializable]
	public class RelationshipInfo : IExtensible
	{
		public RelationshipInfo() {}
		
		private string _unionName = "";
		[ProtoMember(1, IsRequired = false, Name=@"unionName", DataFormat = DataFormat.Default)]
		[System.ComponentModel.DefaultValue("")]
		public string unionName
		{
			get { return _unionName; }
			set { _unionName = value; }
		}
		private int _level = default(int);
		[ProtoMember(2, IsRequired = false, Name=@"level", DataFormat = DataFormat.TwosComplement)]
		[System.ComponentModel.DefaultValue(default(int))]
		public int level
		{
			get { return _level; }
			set { _level = value; }
		}
		/// <summary>
		/// member is a nested VLimit sub-message under field 3 and is null by default, so callers
		/// need a null check before reading it.
		/// </summary>
		private VLimit _member = null;
		[ProtoMember(3, IsRequired = false, Name=@"member", DataFormat = DataFormat.Default)]
		[System.ComponentModel.DefaultValue(null)]
		public VLimit member
		{
			get { return _member; }
			set { _member = value; }
		}
		private int _shengwang = default(int);
		[ProtoMember(4, IsRequired = false, Name=@"shengwang", DataFormat = DataFormat.TwosComplement)]
		[System.ComponentModel.DefaultValue(default(int))]
		public int shengwang
		{
			get { return _shengwang; }
			set { _shengwang = value; }
		}
		/// <summary>
		/// peace is both initializer and DefaultValue, so a peace relation is never written and a
		/// missing field 5 reads back as peace.
		/// </summary>
		private UnionRelationType _type = UnionRelationType.peace;
		[ProtoMember(5, IsRequired = false, Name=@"type", DataFormat = DataFormat.TwosComplement)]
		[System.ComponentModel.DefaultValue(UnionRelationType.peace)]
		public UnionRelationType type
		{
			get { return _type; }
			set { _type = value; }
		}
		private int _starId = default(int);
		[ProtoMember(6, IsRequired = false, Name=@"starId", DataFormat = DataFormat.TwosComplement)]
		[System.ComponentModel.DefaultValue(default(int))]
		public int starId
		{
			get { return _starId; }
			set { _starId = value; }
		}
		/// <summary>
		/// unionId uses tag 7, after the other fields, but its place in the stream has no effect on
		/// reading. Each field is found by its key, which for this varint is 7 &lt;&lt; 3, or 56.
		/// </summary>
		private long _unionId = default(long);
		[ProtoMember(7, IsRequired = false, Name=@"unionId", DataFormat = DataFormat.TwosComplement)]
		[System.ComponentModel.DefaultValue(default(long))]
		public long unionId
		{
			get { return _unionId; }
			set { _unionId = value; }
		}
		private IExtension extensionObject;
		IExtension IExtensible.GetExtensionObject(bool createIfMissing)
		{ return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
	}
}
