/*
 * Drives a battle replay. ReqToEnterBattleScene fills the model from a report and asks the server
 * for the war process; the reply pushes BattleView, and OnViewLoaded creates BattleSys from that
 * view. The Show methods then play stages through timers, with the buff, prepare and process
 * stages ending by dispatching a WarEvtId on GlobalED. ShowWarSkillEnd applies HP changes to teams
 * and hero heads, and Exit makes pending steps return early, clears UI effects and tears the
 * battle down.
 */
using System.Collections.Generic;
using Message;
using UnityEngine;
using UnityEngine.Events;

/// <summary>
/// 战斗回放: 取战斗过程, 打开战斗界面, 按流程播放各阶段
/// </summary>
public class BattleCtr : Controller<BattleCtr>
{
    public BattleView view;
    /// <summary>
    /// Starts true, so UpdateBattle does nothing until a war process reply arrives and clears it.
    /// </summary>
    public bool isExit = true;

    private BattleModel _model;
    private bool mWaitProcess;
    /// <summary>
    /// Seconds between replayed steps, and also the pause after a non-empty buff or prepare stage.
    /// </summary>
    private float mStepTime = 1.5f;

    public BattleModel Model
    {
        get
        {
            if (_model == null)
            {
                _model = new BattleModel();
            }
            return _model;
        }
    }

    public override void initService()
    {
        base.initService();
        this.addMsgReceiver<ResFetchWarProcess>(resFetchWarProcess);
    }

    public long delayCall(float delay, UnityAction action)
    {
        return TimeInfoMgr.Singleton.AddTimer(delay, action, 1);
    }

    public bool isLoadView()
    {
        return view != null && view.RootObject != null;
    }

    /// <summary>
    /// 回放一场战报
    /// </summary>
    public void ReqToEnterBattleScene(WarReport report, long uId, long unionId)
    {
        if (report == null)
        {
            return;
        }
        Model.init(report, uId, unionId);
        ReqFetchWarProcess msg = new ReqFetchWarProcess();
        msg.processId = report.processId;
        // Set before sending so that resFetchWarProcess accepts exactly one reply to this request.
        mWaitProcess = true;
        sendMessage(msg);
    }

    void resFetchWarProcess(RMessage msg)
    {
        // A reply that arrives with no pending request is ignored, and a second reply to the same
        // request is dropped.
        if (!mWaitProcess)
        {
            return;
        }
        mWaitProcess = false;
        Model.initWarProcess(msg.deserialize<ResFetchWarProcess>());
        // Clearing isExit before pushing the view lets UpdateBattle tick once BattleSys is
        // created.
        isExit = false;
        UIMgr.Singleton.PushView<BattleView>(false);
    }

    /// <summary>
    /// 战斗界面加载完成: 开始战斗流程
    /// </summary>
    public void OnViewLoaded()
    {
        BattleSys.Create(view.SceneRoot, view.Camera3d, BattleTypeEnum.PVP3);
    }

    public void UpdateBattle()
    {
        if (!isExit && BattleSys.instance != null)
        {
            BattleSys.instance.Update();
        }
    }

    public void ShowBlackImage(bool isShow)
    {
        if (isLoadView())
        {
            view.ui_blackImage.gameObject.SetActive(isShow);
        }
    }

    /// <summary>
    /// 阵位的中心点: 我方(正)在右, 敌方(负)在左, 前后按阵位排开
    /// </summary>
    public Vector3 GetFormationNode(int campPos)
    {
        // Worked example: campPos 1 gives (8, 0, -5) and campPos -3 gives (-8, 0, 5); zero falls
        // on the negative side.
        float side = campPos > 0 ? 1f : -1f;
        return new Vector3(side * 8f, 0, (Mathf.Abs(campPos) - 2) * 5f);
    }

    public void ShowStageBuildBuff()
    {
        ShowSkillEffects(Model.warProcess.buildingBuff, WarEvtId.PVP3_buildingBuff);
    }

    public void ShowStagePrepareSkill()
    {
        ShowSkillEffects(Model.warProcess.preSkills, WarEvtId.PVP3_PrepareStage);
    }

    void ShowSkillEffects(List<WarSkillEffect> effects, WarEvtId endEvt)
    {
        foreach (WarSkillEffect effect in effects)
        {
            ShowWarSkillEnd(new c_WarSkillEffect(effect));
        }
        // With no effects the end event still fires, after 0.1 seconds instead of mStepTime.
        delayCall(effects.Count > 0 ? mStepTime : 0.1f, () => { GlobalED.dispatchEvent(endEvt, null); });
    }

    public void ShowStartFight()
    {
        if (isLoadView())
        {
            view.uiEffect.ShowEffect("zhandoukaishi", Vector3.zero);
        }
    }

    /// <summary>
    /// 逐回合播放: 普攻让士兵攻击目标队伍, 技能在头像上显示, 最后结算血量
    /// </summary>
    public void ShowStageBattleProcess()
    {
        List<WarProcessStep> steps = Model.warProcess.process;
        for (int i = 0; i < steps.Count; i++)
        {
            WarProcessStep step = steps[i];
            // Step i plays at i times mStepTime; for example, three steps play at 0, 1.5 and 3
            // seconds.
            delayCall(i * mStepTime, () => { ShowStep(step); });
        }
        // The round event comes half a second after the last step's slot: for three steps, at 3 ×
        // 1.5 + 0.5 = 5 seconds.
        delayCall(steps.Count * mStepTime + 0.5f, () => { GlobalED.dispatchEvent(WarEvtId.PVP3_BattleRound, null); });
    }

    void ShowStep(WarProcessStep step)
    {
        // Step timers already scheduled still fire after Exit, so this check keeps them from
        // touching a torn-down battle.
        if (isExit)
        {
            return;
        }
        Model.stepIndex = step.step;
        // Within a step: pre-attack effects first, then each action's attacks, skills and buffs,
        // then the step's buff effects.
        foreach (WarSkillEffect effect in step.preAtk)
        {
            ShowWarSkillEnd(new c_WarSkillEffect(effect));
        }
        foreach (WarProcessAction action in step.actions)
        {
            foreach (WarSkillEffect atk in action.atks)
            {
                PlayAttack(atk);
                ShowWarSkillEnd(new c_WarSkillEffect(atk));
            }
            foreach (WarSkillEffect skill in action.skills)
            {
                c_warHero from = Model.GetWarHeroByID(skill.fromHeroId);
                // The skill is shown on the head only when both the caster and its head component
                // are found; its effects are settled either way.
                HeroHeadComp head = from == null ? null : view.GetHeroHeadComp(from.heroSD.pos);
                if (head != null)
                {
                    WarSkill warSkill = new WarSkill();
                    warSkill.cId = skill.id;
                    warSkill.pos = from.heroSD.pos;
                    head.ShowSmallSkillEffect(warSkill);
                }
                ShowWarSkillEnd(new c_WarSkillEffect(skill));
            }
            foreach (WarSkillEffect buff in action.buffs)
            {
                ShowWarSkillEnd(new c_WarSkillEffect(buff));
            }
        }
        foreach (WarSkillEffect effect in step.buffEffects)
        {
            ShowWarSkillEnd(new c_WarSkillEffect(effect));
        }
    }

    void PlayAttack(WarSkillEffect atk)
    {
        c_warHero from = Model.GetWarHeroByID(atk.fromHeroId);
        c_warHero to = Model.GetWarHeroByID(atk.targetHeroId);
        if (from == null || to == null)
        {
            return;
        }
        BattleRoleSys roleSys = BattleSys.instance.mRoleSys;
        foreach (UnitPlayer player in roleSys.GetUnits(from.heroSD.pos))
        {
            // Each living unit at the attacker's position gets its own random target from the
            // defender's position, and a unit with no target is skipped.
            UnitPlayer target = roleSys.getRandomUnitPlayer(from.heroSD.pos, to.heroSD.pos);
            if (target == null || player.isDead)
            {
                continue;
            }
            player.target = target;
            player.machine.ChangeStateToAttack();
        }
    }

    /// <summary>
    /// 结算一个技能的效果: 队伍和头像的血量, 飘字
    /// </summary>
    public void ShowWarSkillEnd(c_WarSkillEffect skill)
    {
        // Nothing happens when the effect carries no effect list or no battle is running.
        if (skill.effects == null || BattleSys.instance == null)
        {
            return;
        }
        foreach (WarEffectData eft in skill.effects)
        {
            UnitTeam team = BattleSys.instance.mRoleSys.GetTeam(eft.batPos);
            if (team == null)
            {
                continue;
            }
            // Only takeEffect entries with a nonzero result change HP; every entry whose team
            // exists still gets floating text.
            if (eft.buffHandleType == BuffHandleTypeEnum.takeEffect && eft.effect.result != 0)
            {
                team.UpdateChangeHp(eft.effect.result);
                HeroHeadComp head = view.GetHeroHeadComp(eft.batPos);
                if (head != null)
                {
                    head.UpdateHP(eft.effect.result);
                }
            }
            team.addDynamicString(eft);
        }
    }

    public void ShowResult()
    {
        UIMgr.Singleton.PushView<BattleResultView>(false);
    }

    public void Exit()
    {
        // Set first so that step timers already scheduled return early instead of replaying into a
        // destroyed battle.
        isExit = true;
        Model.ClearUIEffects();
        if (BattleSys.instance != null)
        {
            BattleSys.instance.Destory();
        }
        UIMgr.Singleton.PopView<BattleView>(false);
    }
}
