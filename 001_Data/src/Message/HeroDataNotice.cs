/*
 * Reports a change to a set of heroes: one DataHandleType for the whole batch under tag 1 and the
 * Hero entries under repeated tag 2, with nested MsgID constant 800122.
 */
using System;
using ProtoBuf;

namespace Message
{
	[ProtoContract(Name=@"HeroDataNotice")]
	[Serializable]
	public class HeroDataNotice : IExtensible
	{
		public HeroDataNotice() {}
		
		/// <summary>
		/// One type applies to every hero in the list; an add notice is the default and writes no
		/// tag 1.
		/// </summary>
		private DataHandleType _type = DataHandleType.add;
		[ProtoMember(1, IsRequired = false, Name=@"type", DataFormat = DataFormat.TwosComplement)]
		[System.ComponentModel.DefaultValue(DataHandleType.add)]
		public DataHandleType type
		{
			get { return _type; }
			set { _type = value; }
		}
		private readonly System.Collections.Generic.List<Hero> _hero = new System.Collections.Generic.List<Hero>();
		[ProtoMember(2, Name=@"hero", DataFormat = DataFormat.Default)]
		public System.Collections.Generic.List<Hero> hero
		{
			get { return _hero; }
		}
		
		private IExtension extensionObject;
		IExtension IExtensible.GetExtensionObject(bool createIfMissing)
		{ return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
		
		[ProtoContract(Name=@"MsgID")]
		public enum MsgID
		{
			
			[ProtoEnum(Name=@"eMsgID", Value=800122)]
			eMsgID = 800122
		}
	}
}
