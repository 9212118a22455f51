/*
 * Describes one union entry: union id, union and leader names, level, a prestige value and a star
 * number, on tags 1 to 6 with empty-string and zero defaults.
 */
using System;
using ProtoBuf;

namespace Message
{
	[ProtoContract(Name=@"InviteUnionItemInfo")]
	[Serializable]
	public class InviteUnionItemInfo : IExtensible
	{
		public InviteUnionItemInfo() {}
		
		/// <summary>
		/// A 64-bit varint, so ids above int.MaxValue still fit; an id of zero is the default and
		/// is left out.
		/// </summary>
		private long _unionId = default(long);
		[ProtoMember(1, IsRequired = false, Name=@"unionId", DataFormat = DataFormat.TwosComplement)]
		[System.ComponentModel.DefaultValue(default(long))]
		public long unionId
		{
			get { return _unionId; }
			set { _unionId = value; }
		}
		/// <summary>
		/// Both names start as "" rather than null and are written as UTF-8 length-prefixed strings
		/// only when not empty.
		/// </summary>
		private string _unionName = "";
		[ProtoMember(2, IsRequired = false, Name=@"unionName", DataFormat = DataFormat.Default)]
		[System.ComponentModel.DefaultValue("")]
		public string unionName
		{
			get { return _unionName; }
			set { _unionName = value; }
		}
		private string _leaderName = "";
		[ProtoMember(3, IsRequired = false, Name=@"leaderName", DataFormat = DataFormat.Default)]
		[System.ComponentModel.DefaultValue("")]
		public string leaderName
		{
			get { return _leaderName; }
			set { _leaderName = value; }
		}
		/// <summary>
		/// level, prestigeValue and starId are plain ints with no range check; each is omitted when
		/// zero.
		/// </summary>
		private int _level = default(int);
		[ProtoMember(4, IsRequired = false, Name=@"level", DataFormat = DataFormat.TwosComplement)]
		[System.ComponentModel.DefaultValue(default(int))]
		public int level
		{
			get { return _level; }
			set { _level = value; }
		}
		private int _prestigeValue = default(int);
		[ProtoMember(5, IsRequired = false, Name=@"prestigeValue", DataFormat = DataFormat.TwosComplement)]
		[System.ComponentModel.DefaultValue(default(int))]
		public int prestigeValue
		{
			get { return _prestigeValue; }
			set { _prestigeValue = value; }
		}
		private int _starId = default(int);
		[ProtoMember(6, IsRequired = false, Name=@"starId", DataFormat = DataFormat.TwosComplement)]
		[System.ComponentModel.DefaultValue(default(int))]
		public int starId
		{
			get { return _starId; }
			set { _starId = value; }
		}
		private IExtension extensionObject;
		IExtension IExtensible.GetExtensionObject(bool createIfMissing)
		{ return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
	}
}
