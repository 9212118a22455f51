/*
 * Shows the building buff stage through the battle controller on entry and ends when isEndNotice
 * is called.
 */
using UnityEngine;
using DataCenter2;
using LitJson;

public class PVP3_buildingBuff : ProcBase
{
	public PVP3_buildingBuff(WarEvtId id) : base(id)
	{
	}
	
	public override void EnterState()
	{
		base.EnterState();
		
		SingletonEx<BattleCtr>.Singleton.ShowStageBuildBuff();
	}
	
	public override void ExitState()
	{
		
	}
	
	protected override void isEndNotice (object _parameter)
	{
		base.isEndNotice (_parameter);
		swithToEnd();
	}
}
