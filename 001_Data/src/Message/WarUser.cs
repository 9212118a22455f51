/*
 * One side of a WarReport: a user name, a union name and a WarHero list, as protobuf fields 1 to
 * 3. Both names default to empty and are omitted when empty. heros is a read-only list that
 * decoding appends to.
 */
using System;
using ProtoBuf;

namespace Message
{
	[ProtoContract(Name=@"WarUser")]
	[Serializable]
	public class WarUser : IExtensible
	{
		public WarUser() {}
		
		private string _userName = "";
		[ProtoMember(1, IsRequired = false, Name=@"userName", DataFormat = DataFormat.Default)]
		[System.ComponentModel.DefaultValue("")]
		public string userName
		{
			get { return _userName; }
			set { _userName = value; }
		}
		private string _unionName = "";
		[ProtoMember(2, IsRequired = false, Name=@"unionName", DataFormat = DataFormat.Default)]
		[System.ComponentModel.DefaultValue("")]
		public string unionName
		{
			get { return _unionName; }
			set { _unionName = value; }
		}
		/// <summary>
		/// A WarUser with no heroes writes no field 3 at all.
		/// </summary>
		private readonly System.Collections.Generic.List<WarHero> _heros = new System.Collections.Generic.List<WarHero>();
		[ProtoMember(3, Name=@"heros", DataFormat = DataFormat.Default)]
		public System.Collections.Generic.List<WarHero> heros
		{
			get { return _heros; }
		}
		
		private IExtension extensionObject;
		IExtension IExtensible.GetExtensionObject(bool createIfMissing)
		{ return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
	}
}
