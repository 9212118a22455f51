/*
 * Lists the build handle kinds with values 0 to 4. Only the number is carried, so reordering
 * members without keeping their values would change what stored data means.
 */
using System;
using ProtoBuf;

namespace Message
{
	[ProtoContract(Name=@"MapBuildHandleType")]
	public enum MapBuildHandleType
	{
		[ProtoEnum(Name=@"handlebuild", Value=0)]
		handlebuild = 0,
		[ProtoEnum(Name=@"handleupgrade", Value=1)]
		handleupgrade = 1,
		[ProtoEnum(Name=@"handledismantle", Value=2)]
		handledismantle = 2,
		[ProtoEnum(Name=@"handlecancel", Value=3)]
		handlecancel = 3,
		[ProtoEnum(Name=@"handleComplete", Value=4)]
		handleComplete = 4
	}
}
