/*
 * Five war stages, encoded as 0 to 4. UnionWarNotice.resType holds one of them and uses
 * DeclareWarStart (0) as its default, so that stage is never written there.
 */
using System;
using ProtoBuf;

namespace Message
{
	[ProtoContract(Name=@"UnionWarEnum")]
	public enum UnionWarEnum
	{
		[ProtoEnum(Name=@"DeclareWarStart", Value=0)]
		DeclareWarStart = 0,
		[ProtoEnum(Name=@"DeclareWarFail", Value=1)]
		DeclareWarFail = 1,
		[ProtoEnum(Name=@"DeclareWarEnd", Value=2)]
		DeclareWarEnd = 2,
		[ProtoEnum(Name=@"UnionWarStart", Value=3)]
		UnionWarStart = 3,
		[ProtoEnum(Name=@"UnionWarEnd", Value=4)]
		UnionWarEnd = 4
	}
}
