/*
 * Protobuf enum with a single member, Marquee, sent as wire value 0.
 */
using System;
using ProtoBuf;

namespace Message
{
	[ProtoContract(Name=@"NoticeType")]
	public enum NoticeType
	{
		[ProtoEnum(Name=@"Marquee", Value=0)]
		Marquee = 0
	}
}
