/*
 * Enumerates the kinds of map build events. They travel on the wire as their integer values 0 to
 * 4.
 */
using System;
using ProtoBuf;

namespace Message
{
	[ProtoContract(Name=@"MapBuildEvtType")]
	public enum MapBuildEvtType
	{
		[ProtoEnum(Name=@"build", Value=0)]
		build = 0,
		[ProtoEnum(Name=@"upgrade", Value=1)]
		upgrade = 1,
		[ProtoEnum(Name=@"dismantle", Value=2)]
		dismantle = 2,
		[ProtoEnum(Name=@"giveUp", Value=3)]
		giveUp = 3,
		[ProtoEnum(Name=@"end", Value=4)]
		end = 4
	}
}
