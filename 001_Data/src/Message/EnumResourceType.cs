/*
 * Five resource kinds numbered 0 to 4, with steel as zero, so steel is what an absent field of
 * this type reads as.
 */
using System;
using ProtoBuf;

namespace Message
{
	[ProtoContract(Name=@"EnumResourceType")]
	public enum EnumResourceType
	{
		[ProtoEnum(Name=@"steel", Value=0)]
		steel = 0,
		[ProtoEnum(Name=@"crystal", Value=1)]
		crystal = 1,
		[ProtoEnum(Name=@"H", Value=2)]
		H = 2,
		[ProtoEnum(Name=@"water", Value=3)]
		water = 3,
		[ProtoEnum(Name=@"token", Value=4)]
		token = 4
	}
}
