/*
 * Wraps one skill for display in one of three forms, chosen by the constructor: a config skill
 * from a base id and level, a skill slot on a hero, or an entry in the skill pool. Each form
 * resolves skillConfig, then finds the pool's SkillInfo and the research config by base id.
 * updateData re-reads the hero from DataMgr and resolves them again. The properties read from
 * skillConfig or skillResearch and return empty values when these are null. SkillModelGroup builds
 * pool-entry models for one type.
 */
using System.Collections.Generic;
using Data.Beans;
using Message;

/// <summary>
/// 技能显示数据: 配置技能, 技能池里的技能, 或英雄身上某个位置的技能
/// </summary>
public class SkillModel
{
    public SkillModelType modelType;
    public t_skillBean skillConfig;
    public SkillInfo skillInfo;
    public t_skillResearchBean skillResearch;
    public Hero hero;
    public int skillPos;

    /// <summary>
    /// 配置技能(基础技能id)
    /// </summary>
    public SkillModel(int skillBaseId) : this(skillBaseId, 1)
    {
    }

    /// <summary>
    /// 配置技能(基础技能id, 等级; 等级不大于0时取1级)
    /// </summary>
    public SkillModel(int skillBaseId, int level)
    {
        modelType = SkillModelType.config;
        // The config id is the base id times 100 plus the level. For example, base 1203 at level 5
        // gives 120305, and a level of 0 or less gives 120301.
        skillConfig = BeanFactory.getSkillBean(skillBaseId * 100 + (level > 0 ? level : 1));
        // SkillInfo is null when the skill is not in the pool.
        skillInfo = SingletonEx<DataMgr>.Singleton.getSkillInfoByBaseId(skillBaseId);
        skillResearch = BeanFactory.getSkillResearchBean(skillBaseId);
    }

    /// <summary>
    /// 英雄身上的技能(1 初始技能, 2 第二技能, 3 觉醒技能)
    /// </summary>
    public SkillModel(Hero hero, int skillPos)
    {
        modelType = SkillModelType.userHeroSkill;
        this.hero = hero;
        this.skillPos = skillPos;
        updateData();
    }

    /// <summary>
    /// 技能池里的技能
    /// </summary>
    public SkillModel(SkillInfo info)
    {
        modelType = SkillModelType.skillPool;
        skillInfo = info;
        // info.cId is used as a base id for both lookups.
        skillConfig = BeanFactory.getSkillBeanByBaseId(info.cId);
        skillResearch = BeanFactory.getSkillResearchBean(info.cId);
    }

    /// <summary>
    /// 按当前数据重新取技能
    /// </summary>
    public void updateData()
    {
        if (hero != null)
        {
            // Swapping in the current hero object picks up slot changes made after the model was
            // built. If DataMgr no longer has the hero, the old copy is kept.
            Hero cur = SingletonEx<DataMgr>.Singleton.getHero(hero.uId);
            if (cur != null)
            {
                hero = cur;
            }
            // Any skillPos other than 1 or 2 reads the awakening skill.
            int cId = skillPos == 1 ? hero.fristSkillCId : (skillPos == 2 ? hero.secondSkillCId : hero.wakeSkillCId);
            skillConfig = BeanFactory.getSkillBean(cId);
        }
        if (skillConfig != null)
        {
            // The previous SkillInfo is kept when the pool has none for this base id.
            skillInfo = SingletonEx<DataMgr>.Singleton.getSkillInfoByBaseId(skillConfig.baseId) ?? skillInfo;
            skillResearch = BeanFactory.getSkillResearchBean(skillConfig.baseId);
        }
    }

    /// <summary>
    /// 该技能是否已分解到技能池
    /// </summary>
    public bool isDecomposed()
    {
        // True whenever the pool holds a skill with this base id, whatever its level.
        return skillConfig != null && SingletonEx<DataMgr>.Singleton.getSkillInfoByBaseId(skillConfig.baseId) != null;
    }

    public bool isReachMaxLevel
    {
        get { return skillConfig != null && skillConfig.level >= skillConfig.maxLevel; }
    }

    public bool isHeroBirthSkill
    {
        get { return modelType == SkillModelType.userHeroSkill && skillPos == 1; }
    }

    /// <summary>
    /// 可使用该技能的兵种
    /// </summary>
    public List<int> UseSoldierTypes
    {
        get { return toIntList(skillConfig != null ? skillConfig.soldier : null); }
    }

    /// <summary>
    /// 研究该技能可用的兵种
    /// </summary>
    public List<int> ResearchSoldierTypes
    {
        get { return toIntList(skillResearch != null ? skillResearch.armsLimit : null); }
    }

    public string skillPic
    {
        get { return skillConfig != null ? skillConfig.icon : string.Empty; }
    }

    public string skillQualityPic
    {
        get { return skillConfig != null ? "skill_quality_" + skillConfig.quality : string.Empty; }
    }

    public string EffectText
    {
        get { return skillConfig != null ? skillConfig.desc : string.Empty; }
    }

    static List<int> toIntList(string str)
    {
        List<int> list = new List<int>();
        if (!string.IsNullOrEmpty(str))
        {
            // For example "1+2,3;x" gives [1, 2, 3]; parts that are not numbers are skipped.
            foreach (string s in str.Split('+', ',', ';'))
            {
                int v;
                if (int.TryParse(s, out v))
                {
                    list.Add(v);
                }
            }
        }
        return list;
    }
}

/// <summary>
/// 技能池里的技能按类型分组
/// </summary>
public class SkillModelGroup
{
    /// <summary>
    /// 分组每次按技能池当前数据取, 这里没有要预先准备的
    /// </summary>
    public void init()
    {
    }

    public List<SkillModel> getSkillsByType(int type)
    {
        List<SkillModel> list = new List<SkillModel>();
        foreach (SkillInfo info in SingletonEx<DataMgr>.Singleton.getSkillsByType(type))
        {
            // New models are built on each call, so the list reflects the pool data at that
            // moment.
            list.Add(new SkillModel(info));
        }
        return list;
    }
}
