/*
 * Shows the fight-start display after a delay and ends the step 0.7 later, or earlier through
 * isEndNotice.
 */
using UnityEngine;
using DataCenter2;
using System.Collections.Generic;
using Data.Beans;

public class PVP3_ShowStartFight : ProcBase
{
	public PVP3_ShowStartFight(WarEvtId id) : base(id	)
	{
	}
	
	public override void EnterState()
	{
		base.EnterState();

		List<Message.WarRoundData> warRounds = SingletonEx<BattleCtr>.Singleton.Model .war .allRoundData ;

		float delayTime ;
		// The delay is zero only when there are more than two rounds and round one or two has
		// skills. With exactly two rounds, config entry 270 in milliseconds is used even if those
		// rounds hold skills.
		if (warRounds.Count>2 && (warRounds[0].skills.Count>0||warRounds[1].skills.Count >0))
		{
			 delayTime=0f;
		}
		else
		{
		      delayTime = (float)BeanFactory.getAnythingBean(270).value *0.001f;
		}
		
		SingletonEx<BattleCtr>.Singleton.delayCall(delayTime,()=>{

			SingletonEx<BattleCtr>.Singleton.ShowStartFight();
		});
		SingletonEx<BattleCtr>.Singleton.delayCall(0.7f+delayTime,()=>{
			swithToEnd();
		});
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
