/*
 * Recruit kinds valued 1 to 4, declared with onDemand (4) first; no member is zero, so
 * default(EnumRecruitType) names none.
 */
using System;
using ProtoBuf;

namespace Message
{
	[ProtoContract(Name=@"EnumRecruitType")]
	public enum EnumRecruitType
	{
		[ProtoEnum(Name=@"onDemand", Value=4)]
		onDemand = 4,
		[ProtoEnum(Name=@"free", Value=1)]
		free = 1,
		[ProtoEnum(Name=@"reFreshCard", Value=2)]
		reFreshCard = 2,
		[ProtoEnum(Name=@"revealedCard", Value=3)]
		revealedCard = 3
	}
}
