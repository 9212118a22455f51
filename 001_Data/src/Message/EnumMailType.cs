/*
 * Mail kinds numbered 1 to 4 with no zero member, so default(EnumMailType) is 0 and matches none
 * of them.
 */
using System;
using ProtoBuf;

namespace Message
{
	[ProtoContract(Name=@"EnumMailType")]
	public enum EnumMailType
	{
		[ProtoEnum(Name=@"receive", Value=1)]
		receive = 1,
		[ProtoEnum(Name=@"send", Value=2)]
		send = 2,
		[ProtoEnum(Name=@"group", Value=3)]
		group = 3,
		[ProtoEnum(Name=@"system", Value=4)]
		system = 4
	}
}
