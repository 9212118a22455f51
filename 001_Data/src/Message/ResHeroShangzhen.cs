/*
 * Returns an optional integer res together with lists of Troop, Hero and CityArmy entries, as
 * fields 1 to 4 under message id 101156.
 */
using System;
using ProtoBuf;

namespace Message
{
	[ProtoContract(Name=@"ResHeroShangzhen")]
	[Serializable]
	public class ResHeroShangzhen : IExtensible
	{
		public ResHeroShangzhen() {}
		
		/// <summary>
		/// A res of 0 is the default and is left off the wire, so a reader sees 0 when the field is
		/// missing.
		/// </summary>
		private int _res = default(int);
		[ProtoMember(1, IsRequired = false, Name=@"res", DataFormat = DataFormat.TwosComplement)]
		[System.ComponentModel.DefaultValue(default(int))]
		public int res
		{
			get { return _res; }
			set { _res = value; }
		}
		/// <summary>
		/// Each of the three lists has no setter and starts empty. Readers append entries in the
		/// order they arrive, and an empty list adds no bytes, so a reply with only res set holds
		/// just that one field.
		/// </summary>
		private readonly System.Collections.Generic.List<Troop> _troopList = new System.Collections.Generic.List<Troop>();
		[ProtoMember(2, Name=@"troopList", DataFormat = DataFormat.Default)]
		public System.Collections.Generic.List<Troop> troopList
		{
			get { return _troopList; }
		}
		
		private readonly System.Collections.Generic.List<Hero> _heroList = new System.Collections.Generic.List<Hero>();
		[ProtoMember(3, Name=@"heroList", DataFormat = DataFormat.Default)]
		public System.Collections.Generic.List<Hero> heroList
		{
			get { return _heroList; }
		}
		
		private readonly System.Collections.Generic.List<CityArmy> _cityArmyList = new System.Collections.Generic.List<CityArmy>();
		[ProtoMember(4, Name=@"cityArmyList", DataFormat = DataFormat.Default)]
		public System.Collections.Generic.List<CityArmy> cityArmyList
		{
			get { return _cityArmyList; }
		}
		
		private IExtension extensionObject;
		IExtension IExtensible.GetExtensionObject(bool createIfMissing)
		{ return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
		
		[ProtoContract(Name=@"MsgID")]
		public enum MsgID
		{
			
			[ProtoEnum(Name=@"eMsgID", Value=101156)]
			eMsgID = 101156
		}
	}
}
