/*
 * Three relation states, encoded on the wire as 0, 1 and 2; peace, at 0, is also
 * default(UnionRelationType).
 */
using System;
using ProtoBuf;

namespace Message
{
	[ProtoContract(Name=@"UnionRelationType")]
	public enum UnionRelationType
	{
		[ProtoEnum(Name=@"peace", Value=0)]
		peace = 0,
		[ProtoEnum(Name=@"good", Value=1)]
		good = 1,
		[ProtoEnum(Name=@"bad", Value=2)]
		bad = 2
	}
}
