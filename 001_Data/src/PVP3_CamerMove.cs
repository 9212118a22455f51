/*
 * Runs the base entry, then calls swithToEnd at once; exit does nothing.
 */
using UnityEngine;

/// <summary>
/// 镜头移动
/// </summary>
public class PVP3_CamerMove : ProcBase
{
	public PVP3_CamerMove(WarEvtId id) : base(id)
	{
		
	}
	
	public override void EnterState()
	{
		base.EnterState();

		swithToEnd();
	}
	
	public override void ExitState()
	{
		
	}
}
