/*
 * Setup step that initialises role battle data, places every team in formation and ends. About 0.3
 * s later, each team's hero head display is positioned over its units.
 */
using UnityEngine;
using DataCenter2;

public class PVP3_Enter : ProcBase
{
	
	private UnityEngine.Vector3 pos_Sect = new UnityEngine.Vector3(6.8f, 0.2f, 4.6f);
	
	
	public PVP3_Enter(WarEvtId id) : base(id)
	{
	}
	
	public override void EnterState()
	{
		base.EnterState();
		
		BattleSys.instance.mRoleSys.initBattleData();
		ArrangeFormation();
		swithToEnd();
	}
	
	public override void ExitState()
	{
		
	}
	/// <summary>
	/// 排列队形
	/// </summary>
	public void ArrangeFormation()
	{
		foreach(UnitTeam team in BattleSys.instance.mRoleSys.allPlayerDic .Container .Values )
		{
		    int campPos =team.campPos;
			Vector3 regionPos =  SingletonEx<BattleCtr>.Singleton.GetFormationNode(campPos);
			
			foreach (UnitPlayer player in team.players)
			{
				t_PosInfo formationPos = team.limitInfo.GetFormationPos(player.idInTeam);
				
				// Enemy formations are mirrored on x. Example: offset (2, 3) for an enemy with
				// region node (10, 0, 5) gives x = 8 and z = 8.
				float x = player.camp == CampEnum.enemy ? -formationPos.x : formationPos.x;
				if (player.navAgent != null)
				{
					// The nav agent is switched off before the unit is moved.
					player.navAgent.enabled = false;
				}
				
				Vector3 playerPos = new Vector3(x, 0, formationPos.y) + regionPos;
				
				x += regionPos .x;
				float z = formationPos.y + regionPos.z;
				
				player.SetPosAndAddNavMeshAgent(x, z);
				
				if (campPos > 0)
				{
					player.RootTS.forward = Vector3.left;
				}
				else
				{
					player.RootTS.forward = Vector3.right;
				}
			}
		// Copied into a local so each delayed closure keeps its own team rather than the shared
		// loop variable.
		UnitTeam tempTeam = team;
		SingletonEx<BattleCtr>.Singleton.delayCall(.3f,()=>{
		HeroHeadComp  tempSetHeroHeadPosTween = 	SingletonEx<BattleCtr>.Singleton.view.GetHeroHeadComp(tempTeam.batPos);
		Vector3 pos =BattleSys.instance.mRoleSys.GetUnitsCenter(new int[]{ tempTeam.batPos});
		tempSetHeroHeadPosTween.SetHeroHeadPosition(  pos  );
		tempSetHeroHeadPosTween.beginUpdatePos = true;
		} );
		}
	}

	
	
}
