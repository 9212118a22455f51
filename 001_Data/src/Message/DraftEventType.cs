using System;
using ProtoBuf;

namespace Message
{
	[ProtoContract(Name=@"DraftEventType")]
	public enum DraftEventType
	{
		[ProtoEnum(Name=@"draftEnd", Value=0)]
		draftEnd = 0
	}
}