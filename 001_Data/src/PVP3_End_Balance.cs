/*
 * After a delay from config entry 273, read in milliseconds, this step does one of two things. If
 * the guide is open, it closes the result view and exits the battle; otherwise it shows the
 * result.
 */
using UnityEngine;
using DataCenter2;

public class PVP3_End_Balance : ProcBase
{
	public PVP3_End_Balance(WarEvtId id) : base(id)
	{
		
	}
	
	public override void EnterState()
	{
		base.EnterState();
		
        // Example: a value of 1500 gives a delay of 1.5.
        float delay = (float)BeanFactory.getAnythingBean(273).value*0.001f;
        SingletonEx<BattleCtr>.Singleton.delayCall(delay,()=>{
		
		if (SingletonEx<GuideCtr>.Singleton.isGuideOpen)
		{
		    SingletonTemplate<UIMgr>.Singleton.PopView<BattleResultView>(false );
			SingletonEx<BattleCtr>.Singleton.Exit ();
		}
		else 
		ShowResult();
        });
    }

    public void ShowResult()
    {
        SingletonEx<BattleCtr>.Singleton.ShowResult();
    }
    
    public override void ExitState()
    {
        
    }
}
