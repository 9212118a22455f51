/*
 * Holds the state of one battle replay. init resets everything from a war report, works out which
 * side is the local player's and gives each hero its side's result. initWarProcess later stores
 * the server's process and derives one skill list per step. BattleCtr looks heroes up through
 * GetWarHeroByID, and soldier effects and UI effects are cached here until ClearUIEffects.
 */
using System.Collections.Generic;
using Data.Beans;
using Message;

/// <summary>
/// 回放用的回合数据: 每回合释放的技能
/// </summary>
public class BattleWarData
{
    public List<WarRoundData> allRoundData = new List<WarRoundData>();
}

/// <summary>
/// 一场战斗回放的数据: 战报, 双方英雄, 战斗过程
/// </summary>
public class BattleModel
{
    public WarReport curWarReport;
    public ResFetchWarProcess warProcess;
    public CampEnum attackerCamp;
    /// <summary>
    /// Keyed by the hero's battle position, not its id; GetWarHeroByID scans the values to look a
    /// hero up by id.
    /// </summary>
    public Map<int, c_warHero> mWarHeros = new Map<int, c_warHero>();
    public BattleResultInfo selfResultInfo = new BattleResultInfo();
    public BattleWarData war = new BattleWarData();
    public int stepIndex;
    public PlaySpeed playSpeed = PlaySpeed.One;

    private Map<int, SoldierEftData> mSoldierEfts = new Map<int, SoldierEftData>();
    private List<WarUIEffect> mUIEffects = new List<WarUIEffect>();

    public void init(WarReport report, long myUId, long myUnionId)
    {
        curWarReport = report;
        // Cleared so that IsHappenWar stays false until the new process arrives.
        warProcess = null;
        stepIndex = 0;
        war.allRoundData.Clear();
        mWarHeros.clear();
        // && binds tighter than ||: the attacker is mine if its user id matches, or if its union
        // matches and report.type is 1.
        attackerCamp = report.atkUId == myUId || myUnionId == report.atkUnId && report.type == 1 ? CampEnum.mine : CampEnum.enemy;
        CampEnum defenderCamp = attackerCamp == CampEnum.mine ? CampEnum.enemy : CampEnum.mine;

        // result: 1 进攻方胜, 2 防守方胜, 0 没有发生战斗
        bool attackerWin = report.result == 1;
        selfResultInfo.isAttack = attackerCamp == CampEnum.mine;
        // Example: result 2 with the attacker being mine gives attackerWin false and isAttack
        // true, so fail; result 0 gives noWar regardless.
        selfResultInfo.resultType = report.result == 0 ? BattleResultType.noWar : (attackerWin == selfResultInfo.isAttack ? BattleResultType.win : BattleResultType.fail);

        // Each side's heroes get that side's own outcome: for result 1, attackers get win and
        // defenders get fail.
        addHeros(report.atkUser, attackerCamp, true, report.result == 0 ? BattleResultType.noWar : (attackerWin ? BattleResultType.win : BattleResultType.fail));
        addHeros(report.dfdUser, defenderCamp, false, report.result == 0 ? BattleResultType.noWar : (attackerWin ? BattleResultType.fail : BattleResultType.win));
    }

    void addHeros(WarUser user, CampEnum camp, bool isAttack, BattleResultType result)
    {
        if (user == null)
        {
            return;
        }
        foreach (WarHero info in user.heros)
        {
            c_warHero hero = new c_warHero();
            hero.init(info, camp, isAttack, (int)result);
            mWarHeros.add(info.pos, hero);
        }
    }

    /// <summary>
    /// 收到战斗过程: 整理出每回合释放的技能
    /// </summary>
    public void initWarProcess(ResFetchWarProcess process)
    {
        warProcess = process;
        war.allRoundData.Clear();
        foreach (WarProcessStep step in process.process)
        {
            // One round is added per step, even a step with no skills, so allRoundData indices
            // follow process indices.
            WarRoundData round = new WarRoundData();
            foreach (WarProcessAction action in step.actions)
            {
                foreach (WarSkillEffect skill in action.skills)
                {
                    c_warHero from = GetWarHeroByID(skill.fromHeroId);
                    WarSkill warSkill = new WarSkill();
                    warSkill.cId = skill.id;
                    // Position 0 is used when the caster is not among the report's heroes.
                    warSkill.pos = from == null ? 0 : from.heroSD.pos;
                    round.skills.Add(warSkill);
                }
            }
            war.allRoundData.Add(round);
        }
    }

    /// <summary>
    /// 是否真的打起来了
    /// </summary>
    public bool IsHappenWar
    {
        // False before the process arrives and when it has no steps.
        get { return warProcess != null && warProcess.process.Count > 0; }
    }

    public c_warHero GetWarHeroByID(long heroid)
    {
        foreach (c_warHero hero in mWarHeros.Container.Values)
        {
            // Matches on heroSD.cId and returns the first hero found, or null.
            if (hero.heroSD.cId == heroid)
            {
                return hero;
            }
        }
        return null;
    }

    /// <summary>
    /// 兵种的普攻特效
    /// </summary>
    public SoldierEftData GetSoldierEft(int soldierId)
    {
        SoldierEftData data = mSoldierEfts.get(soldierId);
        // Built from the soldier bean on first request, then reused for that soldier id.
        if (data == null)
        {
            data = new SoldierEftData();
            data.InitSoldier(BeanFactory.getSoldierBean(soldierId));
            mSoldierEfts.add(soldierId, data);
        }
        return data;
    }

    public void AddUIEffect(WarUIEffect effect)
    {
        // Duplicates are skipped so that ClearUIEffects resets each effect once.
        if (!mUIEffects.Contains(effect))
        {
            mUIEffects.Add(effect);
        }
    }

    /// <summary>
    /// 退出战斗时释放界面特效的纹理
    /// </summary>
    public void ClearUIEffects()
    {
        foreach (WarUIEffect effect in mUIEffects)
        {
            effect.Reset();
        }
        mUIEffects.Clear();
    }
}
