/*
 * Two values, noField (0) and warnField (1); zero is what an absent field reads as.
 */
using System;
using ProtoBuf;

namespace Message
{
	[ProtoContract(Name=@"EnumFieldType")]
	public enum EnumFieldType
	{
		[ProtoEnum(Name=@"noField", Value=0)]
		noField = 0,
		[ProtoEnum(Name=@"warnField", Value=1)]
		warnField = 1
	}
}
