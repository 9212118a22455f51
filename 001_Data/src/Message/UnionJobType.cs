/*
 * Four union job values, 0 to 3. Leader sits at 0, so it is default(UnionJobType) for any field of
 * this type.
 */
using System;
using ProtoBuf;

namespace Message
{
	[ProtoContract(Name=@"UnionJobType")]
	public enum UnionJobType
	{
		[ProtoEnum(Name=@"leader", Value=0)]
		leader = 0,
		[ProtoEnum(Name=@"secondLeader", Value=1)]
		secondLeader = 1,
		[ProtoEnum(Name=@"officer", Value=2)]
		officer = 2,
		[ProtoEnum(Name=@"loser", Value=3)]
		loser = 3
	}
}
