/*
 * Global-namespace enum of soldier kinds. Count, value 4, equals the number of members declared
 * before it.
 */
using System;
using ProtoBuf;

[ProtoContract(Name=@"SoldierType")]
public enum SoldierType
{
	[ProtoEnum(Name=@"Unknow", Value=0)]
	Unknow = 0,
	[ProtoEnum(Name=@"close", Value=1)]
	close = 1,
	[ProtoEnum(Name=@"remote", Value=2)]
	remote = 2,
	[ProtoEnum(Name=@"fly", Value=3)]
	fly = 3,
	[ProtoEnum(Name=@"Count", Value=4)]
	Count = 4
}
