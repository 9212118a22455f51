/*
 * Draft states draftEnd (0) and drafting (1); an absent field reads as draftEnd.
 */
using System;
using ProtoBuf;

namespace Message
{
	[ProtoContract(Name=@"DraftEventType")]
	public enum DraftEventType
	{
		[ProtoEnum(Name=@"draftEnd", Value=0)]
		draftEnd = 0,
		[ProtoEnum(Name=@"drafting", Value=1)]
		drafting = 1
	}
}
