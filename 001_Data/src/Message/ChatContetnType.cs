/*
 * Protobuf-net enum of two content kinds: WORD as 0 and VOICE as 1.
 */
using System;
using ProtoBuf;

namespace Message
{
	[ProtoContract(Name=@"ChatContetnType")]
	public enum ChatContetnType
	{
		[ProtoEnum(Name=@"WORD", Value=0)]
		WORD = 0,
		[ProtoEnum(Name=@"VOICE", Value=1)]
		VOICE = 1
	}
}
