/*
 * Lists the march handle kinds as a protobuf enum. The numbers 0 through 8 are what goes on the
 * wire, so each member's Value must stay fixed even if the names are reordered.
 */
using System;
using ProtoBuf;

namespace Message
{
	[ProtoContract(Name=@"MarchHandleType")]
	public enum MarchHandleType
	{
		[ProtoEnum(Name=@"mapDispatch", Value=0)]
		mapDispatch = 0,
		[ProtoEnum(Name=@"mapComplete", Value=1)]
		mapComplete = 1,
		[ProtoEnum(Name=@"mapRetreat", Value=2)]
		mapRetreat = 2,
		[ProtoEnum(Name=@"mapExpedition", Value=3)]
		mapExpedition = 3,
		[ProtoEnum(Name=@"mapCollect", Value=4)]
		mapCollect = 4,
		[ProtoEnum(Name=@"mapFight", Value=5)]
		mapFight = 5,
		[ProtoEnum(Name=@"mapExercise", Value=6)]
		mapExercise = 6,
		[ProtoEnum(Name=@"mapDefend", Value=7)]
		mapDefend = 7,
		[ProtoEnum(Name=@"mapLoot", Value=8)]
		mapLoot = 8
	}
}
