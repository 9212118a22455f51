/*
 * Declares the single map mark type, MarkTypeNormal, with wire value 0.
 */
using System;
using ProtoBuf;

namespace Message
{
	[ProtoContract(Name=@"MapMarkTypeEnum")]
	public enum MapMarkTypeEnum
	{
		[ProtoEnum(Name=@"MarkTypeNormal", Value=0)]
		MarkTypeNormal = 0
	}
}
