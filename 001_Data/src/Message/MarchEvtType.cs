/*
 * Enumerates the march event kinds with wire values 0 to 9. MarchEvent defaults to evtDispatch,
 * which is the value 0.
 */
using System;
using ProtoBuf;

namespace Message
{
	[ProtoContract(Name=@"MarchEvtType")]
	public enum MarchEvtType
	{
		[ProtoEnum(Name=@"evtDispatch", Value=0)]
		evtDispatch = 0,
		[ProtoEnum(Name=@"evtTunTian", Value=1)]
		evtTunTian = 1,
		[ProtoEnum(Name=@"evtTraining", Value=2)]
		evtTraining = 2,
		[ProtoEnum(Name=@"evtQuartere", Value=3)]
		evtQuartere = 3,
		[ProtoEnum(Name=@"evtGoOut", Value=4)]
		evtGoOut = 4,
		[ProtoEnum(Name=@"evtGoBack", Value=5)]
		evtGoBack = 5,
		/// <summary>
		/// eveOver uses a different prefix from the other members, and its ProtoEnum name matches
		/// that spelling. Only the value 6 travels in binary data.
		/// </summary>
		[ProtoEnum(Name=@"eveOver", Value=6)]
		eveOver = 6,
		[ProtoEnum(Name=@"evtFightDraw", Value=7)]
		evtFightDraw = 7,
		[ProtoEnum(Name=@"evtSweeping", Value=8)]
		evtSweeping = 8,
		[ProtoEnum(Name=@"evtDiscovery", Value=9)]
		evtDiscovery = 9
	}
}
