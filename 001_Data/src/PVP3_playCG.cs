/*
 *  战斗进入时，的引导播放
 * 
 */
using UnityEngine;
using DG.Tweening;

public class PVP3_playCG : ProcBase
{
	public PVP3_playCG(WarEvtId id) : base(id)
	{
	}
	public override void EnterState()
	{
		base.EnterState();

		// Ends straight after the base entry; this step does nothing else.
		swithToEnd();
	}

	public override void ExitState()
	{

	}
}
