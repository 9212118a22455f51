/*
 * Protobuf-net enum of four channel values, sys through black, numbered 0 to 3 on the wire.
 */
using System;
using ProtoBuf;

namespace Message
{
	[ProtoContract(Name=@"ChannelType")]
	public enum ChannelType
	{
		[ProtoEnum(Name=@"sys", Value=0)]
		sys = 0,
		[ProtoEnum(Name=@"star", Value=1)]
		star = 1,
		[ProtoEnum(Name=@"union", Value=2)]
		union = 2,
		[ProtoEnum(Name=@"black", Value=3)]
		black = 3
	}
}
