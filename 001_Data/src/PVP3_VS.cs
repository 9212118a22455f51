/*
 * Calls BattleVSCtr.Show on entry and ends only when isEndNotice is called.
 */
using UnityEngine;
using DataCenter2;
using Data.Beans;
/// <summary>
///显示VS界面 
/// </summary>
public class PVP3_VS : ProcBase
{
	public PVP3_VS(WarEvtId id) : base(id	)
	{
		
	}
	
	public override void EnterState()
	{
		base.EnterState();

		SingletonEx<BattleVSCtr>.Singleton.Show ();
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
