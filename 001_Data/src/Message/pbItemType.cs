/*
 * A protobuf enum with no members, so code can get its values only by casting, as in
 * (pbItemType)0.
 */
using System;
using ProtoBuf;

namespace Message
{
	[ProtoContract(Name=@"pbItemType")]
	public enum pbItemType
	{
	}
}
