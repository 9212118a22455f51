/*
 * Defines a protobuf-net message for one invitable user entry: a name, a prestige number, a star
 * id, a Point, an invited flag and a 64-bit user id. Each property wraps a private field whose
 * initializer equals its DefaultValue attribute. A field left at that value is not written, and it
 * reads back unchanged from the initializer. Unknown tags from a newer schema are kept through the
 * IExtensible hook and written out again.
 */
using System;
using ProtoBuf;

namespace Message
{
	[ProtoContract(Name=@"InviteUserItemInfo")]
	[Serializable]
	public class InviteUserItemInfo : IExtensible
	{
		public InviteUserItemInfo() {}
		
		private string _userName = "";
		/// <summary>
		/// Tags 1 to 6 are what identify these properties on the wire. Renaming a property is
		/// harmless, but renumbering one breaks reading of data written before.
		/// </summary>
		[ProtoMember(1, IsRequired = false, Name=@"userName", DataFormat = DataFormat.Default)]
		[System.ComponentModel.DefaultValue("")]
		public string userName
		{
			get { return _userName; }
			set { _userName = value; }
		}
		private int _prestigeValue = default(int);
		[ProtoMember(2, IsRequired = false, Name=@"prestigeValue", DataFormat = DataFormat.TwosComplement)]
		[System.ComponentModel.DefaultValue(default(int))]
		public int prestigeValue
		{
			get { return _prestigeValue; }
			set { _prestigeValue = value; }
		}
		private int _starId = default(int);
		[ProtoMember(3, IsRequired = false, Name=@"starId", DataFormat = DataFormat.TwosComplement)]
		[System.ComponentModel.DefaultValue(default(int))]
		public int starId
		{
			get { return _starId; }
			set { _starId = value; }
		}
		private Point _point = null;
		[ProtoMember(4, IsRequired = false, Name=@"point", DataFormat = DataFormat.Default)]
		[System.ComponentModel.DefaultValue(null)]
		public Point point
		{
			get { return _point; }
			set { _point = value; }
		}
		private bool _isInvited = default(bool);
		[ProtoMember(5, IsRequired = false, Name=@"isInvited", DataFormat = DataFormat.Default)]
		[System.ComponentModel.DefaultValue(default(bool))]
		public bool isInvited
		{
			get { return _isInvited; }
			set { _isInvited = value; }
		}
		private long _userId = default(long);
		[ProtoMember(6, IsRequired = false, Name=@"userId", DataFormat = DataFormat.TwosComplement)]
		[System.ComponentModel.DefaultValue(default(long))]
		public long userId
		{
			get { return _userId; }
			set { _userId = value; }
		}
		private IExtension extensionObject;
		IExtension IExtensible.GetExtensionObject(bool createIfMissing)
		{ return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
	}
}
