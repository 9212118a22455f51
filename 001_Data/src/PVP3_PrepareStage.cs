/*
 * Shows the prepare-skill stage through the battle controller on entry and ends when isEndNotice
 * is called.
 */
using UnityEngine;
using DataCenter2;
using Data.Beans;
using UnityEngine.Events;

public class PVP3_PrepareStage : ProcBase
{
	public PVP3_PrepareStage(WarEvtId id) : base(id)
	{
	}
	
	public override void EnterState()
	{
		base.EnterState();
		
		SingletonEx<BattleCtr>.Singleton.ShowStagePrepareSkill();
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
