/*
 * Lists the build actions upgrade, cancel and complete as protobuf enum values 0, 1 and 2.
 */
using System;
using ProtoBuf;

namespace Message
{
	[ProtoContract(Name=@"CityBuildHandleType")]
	public enum CityBuildHandleType
	{
		[ProtoEnum(Name=@"cityBuildUpgrade", Value=0)]
		cityBuildUpgrade = 0,
		[ProtoEnum(Name=@"cityBuildCancel", Value=1)]
		cityBuildCancel = 1,
		[ProtoEnum(Name=@"cityBuildComplete", Value=2)]
		cityBuildComplete = 2
	}
}
