/*
 * Payment kinds gold (0) and diamond (1); gold is the zero default.
 */
using System;
using ProtoBuf;

namespace Message
{
	[ProtoContract(Name=@"EnumPayType")]
	public enum EnumPayType
	{
		[ProtoEnum(Name=@"gold", Value=0)]
		gold = 0,
		[ProtoEnum(Name=@"diamond", Value=1)]
		diamond = 1
	}
}
