/*
 * Three values for SoldierEvent.type; each ProtoEnum Value matches its C# value, 0 through 2.
 */
using System;
using ProtoBuf;

namespace Message
{
	[ProtoContract(Name=@"SoldierEventHandleType")]
	public enum SoldierEventHandleType
	{
		[ProtoEnum(Name=@"soldierUpgra", Value=0)]
		soldierUpgra = 0,
		[ProtoEnum(Name=@"soldierCancel", Value=1)]
		soldierCancel = 1,
		[ProtoEnum(Name=@"soldierEnd", Value=2)]
		soldierEnd = 2
	}
}
