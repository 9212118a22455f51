/*
 * Names the three states of a city build event, carried in CityBuildEvent.type as varints 0 to 2.
 */
using System;
using ProtoBuf;

namespace Message
{
	[ProtoContract(Name=@"CityBuildEvtType")]
	public enum CityBuildEvtType
	{
		[ProtoEnum(Name=@"cityBuildupgrading", Value=0)]
		cityBuildupgrading = 0,
		[ProtoEnum(Name=@"cityBuildEnd", Value=1)]
		cityBuildEnd = 1,
		[ProtoEnum(Name=@"cityBuildStop", Value=2)]
		cityBuildStop = 2
	}
}
