/*
 * Pairs an integer status code with a 64-bit recoveryTime; both default to zero, are omitted when
 * zero, and appear as entries in Hero.statusList.
 */
using System;
using ProtoBuf;

namespace Message
{
	[ProtoContract(Name=@"HeroStatus")]
	[Serializable]
	public class HeroStatus : IExtensible
	{
		public HeroStatus() {}
		
		private int _heroStatus = default(int);
		[ProtoMember(1, IsRequired = false, Name=@"heroStatus", DataFormat = DataFormat.TwosComplement)]
		[System.ComponentModel.DefaultValue(default(int))]
		public int heroStatus
		{
			get { return _heroStatus; }
			set { _heroStatus = value; }
		}
		/// <summary>
		/// Held as a long with no unit stated here; zero is both the default and what an absent tag
		/// reads as.
		/// </summary>
		private long _recoveryTime = default(long);
		[ProtoMember(2, IsRequired = false, Name=@"recoveryTime", DataFormat = DataFormat.TwosComplement)]
		[System.ComponentModel.DefaultValue(default(long))]
		public long recoveryTime
		{
			get { return _recoveryTime; }
			set { _recoveryTime = value; }
		}
		private IExtension extensionObject;
		IExtension IExtensible.GetExtensionObject(bool createIfMissing)
		{ return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
	}
}
