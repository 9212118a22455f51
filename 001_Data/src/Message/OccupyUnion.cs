/*
 * Names a union by id and name. OccupyUnionNotice nests it as its occupyUnion field.
 */
using System;
using ProtoBuf;

namespace Message
{
	[ProtoContract(Name=@"OccupyUnion")]
	[Serializable]
	public class OccupyUnion : IExtensible
	{
		public OccupyUnion() {}
		
		/// <summary>
		/// An id of 0 or an empty name is left off the wire, and an absent field reads back as that
		/// same default.
		/// </summary>
		private int _unionId = default(int);
		[ProtoMember(1, IsRequired = false, Name=@"unionId", DataFormat = DataFormat.TwosComplement)]
		[System.ComponentModel.DefaultValue(default(int))]
		public int unionId
		{
			get { return _unionId; }
			set { _unionId = value; }
		}
		private string _unionName = "";
		[ProtoMember(2, IsRequired = false, Name=@"unionName", DataFormat = DataFormat.Default)]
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
