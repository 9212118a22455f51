/*
 * Opening dialogue step for PVP3. When the guide is closed, one random team is picked with a
 * chance from config entry 244, defaulting to 25. The first line follows after 0.5 s, or the step
 * ends at once when no team was picked. Each OneDialogueEnd event then shows the next team's
 * fight-begin line until the list is used up, and the step ends.
 */
using System;
using System.Collections.Generic;

using UnityEngine;
using UnityEngine.Events;



/// <summary>
/// 挑战角色对话
/// </summary>
public class PVP3_challenge : ProcBase
{
	
	int index = 0;

    List<UnitTeam> dialogueTeams;

	public PVP3_challenge(WarEvtId id) : base(id)
	{
		
	}
	
	public override void EnterState()
	{
		
		// Subscribed before base entry so dialogue-end events reach OneDialogueEnd; ExitState
		// unsubscribes and hides the dialogue card.
		GlobalED.addListener(WarEvtId.OneDialogueEnd, OneDialogueEnd);
		
		base.EnterState();
		index = 0;
        dialogueTeams = new List<UnitTeam>();

		Data.Beans.t_anythingBean tempC = BeanFactory.getAnythingBean(244);
		int PVPInitiativeRate = tempC == null ? 25 : tempC.value;
        int randtemp = ToolsEx.GetSameRandomeInBattle(0, 100, (int)SingletonEx<BattleCtr>.Singleton.Model.curWarReport.processId);
		if (randtemp <= PVPInitiativeRate && SingletonEx<GuideCtr>.Singleton.isGuideOpen == false )
		{
            dialogueTeams.Add(BattleSys.instance.mRoleSys.GetRandomTeam(CampEnum.all, 0));
        }

        if (dialogueTeams.Count > 0)
        {
            SingletonEx<BattleCtr>.Singleton.delayCall(0.5f, () =>
            {
                OneDialogueEnd();
            });
        }else
            OneDialogueEnd();
    }
	
	public override void ExitState()
	{
		SingletonEx<BattleCtr>.Singleton.view .heroDialogue .Hide ();
		GlobalED.removeListener(WarEvtId.OneDialogueEnd, OneDialogueEnd);
	}
	
	public void OneDialogueEnd(BaseEvent evt = null)
	{
		// index counts the lines already shown; with one team, the first call shows it and the
		// second ends the step.
		if (index >= dialogueTeams.Count)
        {
			swithToEnd();
			return;
		}

        ShowHeroChallenge(dialogueTeams[index]);

        index++;
	}
	/// <summary>
	/// 显示英雄挑战台词
	/// </summary>
	/// <param name="batPos"></param>
	public void ShowHeroChallenge(int batPos)
	{
		UnitTeam team =BattleSys .instance .mRoleSys .GetTeam (batPos );
		ShowHeroChallenge(team );

	}
	public void ShowHeroChallenge(UnitTeam team)
	{
        SingletonEx<BattleCtr>.Singleton.view.heroDialogue.ShowHeroCard(team, team .GetHeroDialogue(c_warHero.HeroDialogueEnum.fightBegin));
	}
	
}
