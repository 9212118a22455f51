/*
 * Change kinds add, modify and remove, values 0 to 2; an absent field reads as add.
 */
using System;
using ProtoBuf;

namespace Message
{
	[ProtoContract(Name=@"DataHandleType")]
	public enum DataHandleType
	{
		[ProtoEnum(Name=@"add", Value=0)]
		add = 0,
		[ProtoEnum(Name=@"modify", Value=1)]
		modify = 1,
		[ProtoEnum(Name=@"remove", Value=2)]
		@remove = 2
	}
}
