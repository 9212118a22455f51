/*
 * Describes one player's row in a ranking: rank, starId, userName and userId. Each is an optional
 * protobuf field that falls back to zero or an empty string when missing.
 */
using System;
using ProtoBuf;

namespace Message
{
	[ProtoContract(Name=@"PlayerInfoInRank")]
	[Serializable]
	public class PlayerInfoInRank : IExtensible
	{
		public PlayerInfoInRank() {}
		
		/// <summary>
		/// Nothing in this class ties rank to a list position, so a row's order in a containing
		/// list and this value can differ.
		/// </summary>
		private int _rank = default(int);
		[ProtoMember(1, IsRequired = false, Name=@"rank", DataFormat = DataFormat.TwosComplement)]
		[System.ComponentModel.DefaultValue(default(int))]
		public int rank
		{
			get { return _rank; }
			set { _rank = value; }
		}
		private int _starId = default(int);
		[ProtoMember(2, IsRequired = false, Name=@"starId", DataFormat = DataFormat.TwosComplement)]
		[System.ComponentModel.DefaultValue(default(int))]
		public int starId
		{
			get { return _starId; }
			set { _starId = value; }
		}
		/// <summary>
		/// An empty userName is not written, and a reader gets "" back rather than null.
		/// </summary>
		private string _userName = "";
		[ProtoMember(3, IsRequired = false, Name=@"userName", DataFormat = DataFormat.Default)]
		[System.ComponentModel.DefaultValue("")]
		public string userName
		{
			get { return _userName; }
			set { _userName = value; }
		}
		private long _userId = default(long);
		[ProtoMember(4, IsRequired = false, Name=@"userId", DataFormat = DataFormat.TwosComplement)]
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
