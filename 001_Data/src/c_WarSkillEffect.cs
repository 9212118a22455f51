/*
 * Builds one combat effect record from a server WarSkillEffect, along with a per-unit-type map of
 * visual effect lists. The constructor picks a path by the entry's type: skill entries go through
 * updateSkill, while takeEffect and buffTrigger entries go through updateSkillEffect. Both paths
 * look up the skill bean, find the releasing hero through the BattleCtr singleton, and choose the
 * attack and hit visual effects. updateNoRoundTimeEffects then rebuilds the effects list from the
 * entry and its nested effects and buffs. updateHpInfo runs last over that list and sends
 * current-HP-scaled entries to addHpInfo. The efts map is filled separately through
 * InitNormalAttack or AddEft and read back with GetEftDatas and GetEftData.
 */
#define InformationShow
#define New
using UnityEngine;
using Data.Beans;
using Message;
using System.Collections.Generic;
//战场上回合制的效果来源包含两种方式。
//1:技能。技能里包含技能构建的战场上所有的回合制效果。单有效的技能会被保存在技能缓存里。
//2:BUFF效果 技能构成的效果缓存。如果是一个BUFF的话这里的效果缓存就是BUFF的效果集合。数据库BUFF和技能构成的数据库BUFF有区别。

public class c_WarSkillEffect
{
    //技能效果，为技能时使用。实际为take_effect和buff_trigger类型。
    public WarSkillEffect skillSD;
    //技能类型
    public WarSkillEffectTypeEnum type;
    //技能目标类型
    public t_skillBean bean;
    private EftData eftData;
    //攻击特效
    public EftData attackEftData;
    //受击效果
    public EftData hitEffectData;
    //技能释放者
    public c_warHero releaseRole;

    //当技能为普攻时
    public int releaseEftId = -1;
    public int attackEftId = -1;
    public int hitEftId = -1;
    
	//效果，为技能效果时使用。原型为技能。
    public List<WarEffectData> effects;
    //技能效果类型
    public t_skillEffectBean eftBean;
    //BUFF释放的可能性
    public BuffHandleTypeEnum buffhandleType;


    public Map<UnitEftType, List<EftData>> efts;
    /// <summary>
    /// A null skill returns at once, leaving effects, skillSD and the beans unset, so any later
    /// call that reads them needs an object built from a non-null entry.
    /// </summary>
    public c_WarSkillEffect(WarSkillEffect skill = null) {
        if (skill == null) {
            return;
        }
        effects = new List<WarEffectData>();
        skillSD = skill;
        type = (WarSkillEffectTypeEnum)skill.type;
        switch (type) {
            case WarSkillEffectTypeEnum.skill:
                updateSkill();
                break;
            case WarSkillEffectTypeEnum.takeEffect:
                updateSkillEffect();
                break;
            case WarSkillEffectTypeEnum.buffTrigger:
                updateSkillEffect();
                break;
        }
        // updateNoRoundTimeEffects must run before updateHpInfo, because updateHpInfo only scans
        // the effects list that the first call rebuilds.
        updateNoRoundTimeEffects();
        updateHpInfo();
    }

    /// <summary>
    /// The getter returns true unconditionally, so the normal-attack branch in updateSkillEffect
    /// runs for every takeEffect and buffTrigger entry.
    /// </summary>
    public bool isNormalAttack {
        get {
            return true;
        }
    }
    

    /// <summary>
    /// efts stays null until it is assigned here, and AddEft, GetEftDatas and GetEftData all read
    /// it.
    /// </summary>
    public void InitNormalAttack(SoldierEftData soldierEft)
    {
        efts = soldierEft.efts;
    }

    public List<EftData> GetEftDatas(UnitEftType type)
    {
        return efts.get(type);
    }

    /// <summary>
    /// Returns null when the type has no list or the index is past its end; for example, a two-item
    /// list asked for index 2 gives null.
    /// </summary>
    public EftData GetEftData(UnitEftType type, int eftIndex = 0)
    {
        var list = efts.get(type);
        if (list != null && list.Count > eftIndex)
        {
            return list[eftIndex];
        }

        return null;
    }
    

	public void InitSkill() {
        
        AddEft(UnitEftType.fire, string.Empty);
	}
    
	/// <summary>
	/// Splits ids on '+', so "101+102" becomes [101, 102]. It returns with the map unchanged for an
	/// empty string, for a key that is already present (the first registration is kept), or when no
	/// ids parse.
	/// </summary>
	public void AddEft(UnitEftType key, string eftsStr) {
		if (eftsStr.isNullOrEmpty()) {
			return;
		}

        if (efts.ContainsKey(key))
        {
            return;
        }

		int[] eftIds = eftsStr.splitToIntArray ('+');
		if (eftIds.Length < 1) {
			return;
		}

        AddEft(key, eftIds);
	}

	/// <summary>
	/// Ids with no matching EftData are logged and skipped, so the stored list can be shorter than
	/// arr or even empty; this overload itself does not check whether the key already exists.
	/// </summary>
	public void AddEft(UnitEftType key, int[] arr) {

		List<EftData> list = new List<EftData> ();
		for (int i = 0; i < arr.Length; i++) {
			EftData eftData = EftDataList.getEftById (arr[i]);
			if (eftData == null) {
				Debug.LogError("can not find soldier normal skill:[" + key + ":" + arr[i] + " ]");
				continue;
			} 

			list.Add (eftData);
		}

	    efts.add(key, list);
	}
    /// <summary>
    /// 通过技能解析效果
    /// </summary>
    public void updateSkill() {

        // The bean comes from the entry id, and the releaser is the hero whose id equals the
        // entry's targetHeroId.
        bean                     = BeanFactory.getSkillBean(skillSD.id);
        //获取技能释放者
        releaseRole           = SingletonEx<BattleCtr>.Singleton.Model.GetWarHeroByID(skillSD.targetHeroId);
        t_soldierBean reSoldier = releaseRole != null ? BeanFactory.getSoldierBean(releaseRole.heroSD.soldierCId) : null;

        // A missing releaser is only logged, and the effect lookups below still run.
        if (releaseRole == null) {
            Debug.LogError("Fetal error: 找不到技能释放者");
        }

        if (bean != null) {
            attackEftId = bean.eftId;
            
            // eftData is loaded only when releaseEftId is zero or above; it starts at -1.
            if (releaseEftId >= 0) {
                eftData = EftDataList.getEftById(releaseEftId);
            }

            //获取技能攻击特效
            attackEftData = EftDataList.getEftById(attackEftId);
            hitEftId = -1;
            
            // Hit id precedence: the attack effect's own hitEftId when it is positive, otherwise
            // the release effect's hitEftId, otherwise -1. For example, an attack hitEftId of 0
            // with a release hitEftId of 305 gives 305.
            if(attackEftData != null && attackEftData.hitEftId > 0) {
                hitEftId = attackEftData.hitEftId;
            } else if (eftData != null) {
                hitEftId = eftData.hitEftId;
            }

            //受击特效
            hitEffectData = EftDataList.getEftById(hitEftId);
        }
    }

    /// <summary>
    /// 通过技能效果解析效果
    /// </summary>
    public void updateSkillEffect() {

        // Ids 8 and 9 skip the effect-bean lookup, so eftBean stays null for them.
        if (skillSD.id != 9 && skillSD.id != 8) //9 无敌 8死亡
        {
            eftBean = BeanFactory.getSkillEffectBeanByEftId(skillSD.id);
        }

        
        //当技能为普通攻击时
        if (isNormalAttack) {
            // Normal attacks use the fixed skill bean 1000000, and eftId is read from it without a
            // null check, so that bean must exist in the tables.
            bean                     = BeanFactory.getSkillBean(1000000);
            attackEftId              = bean.eftId;
            releaseRole           = SingletonEx<BattleCtr>.Singleton.Model.GetWarHeroByID(skillSD.targetHeroId);
            t_soldierBean reSoldier = releaseRole != null ? BeanFactory.getSoldierBean(releaseRole.heroSD.soldierCId) : null;

            if (releaseRole == null) {
                Debug.LogError("Fetal error: 找不到技能释放者");
            }

            //获取技能攻击特效
            attackEftData = EftDataList.getEftById(attackEftId);

            // Here the attack data is loaded before the release data, but the hit-id fallback is
            // the same as in updateSkill.
            if (releaseEftId >= 0) {
                eftData = EftDataList.getEftById(releaseEftId);
            }
            hitEftId = -1;
            if(attackEftData != null && attackEftData.hitEftId > 0) {
                hitEftId = attackEftData.hitEftId;
            } else if (eftData != null) {
                hitEftId = eftData.hitEftId;
            }

            hitEffectData = EftDataList.getEftById(hitEftId);
        }
    }

    /// <summary>
    /// 通过回合制buff解析效果，
    /// </summary>
    public void updateNoRoundTimeEffects() {
        // The list is cleared first so that repeated calls rebuild it instead of appending
        // duplicates.
        effects.Clear();

        // The root entry is added first (unless its type is 1), and the nested effects and buffs
        // are walked after it.
        addTriggerEffectSelf(skillSD, skillSD);
        getNoRoundTimeEffects(skillSD);
    }

    /// <summary>
    /// 递归查询BUFF回合制数据
    /// </summary>
    public void getNoRoundTimeEffects(WarSkillEffect triggerEffect) {

		// Entries with type 2 and id 129 end the recursion and add nothing from their children.
		if (triggerEffect.type == 2 && triggerEffect.id == 129) {
			return;
		}

		addTriggerEffects(triggerEffect, triggerEffect.effects);
		addTriggerEffects(triggerEffect, triggerEffect.buffs);

        // Only children in effects that carry a non-null effects or buffs list are descended into;
        // children in buffs are not recursed.
        foreach (WarSkillEffect item in triggerEffect.effects) {
            if (item.effects != null || item.buffs != null) {
                getNoRoundTimeEffects(item);
            }
        }
        foreach (WarSkillEffect item in triggerEffect.buffs) {
            if ((item.effects != null && item.effects.Count > 0) || (item.buffs != null && item.buffs.Count > 0)) {
                t_skillEffectBean bean = BeanFactory.getSkillEffectBeanByEftId(item.id);
            }
        }

    }

    /// <summary>
    /// 第一个 trigger 效果中自身
    /// </summary>
    public void addTriggerEffectSelf(WarSkillEffect triggerSkill, WarSkillEffect item) {

        //不是触发器类型
        if (item.type != 1) {
			// The handle type is a direct numeric cast of the entry type, and type 1 entries are
			// left out of the list.
			WarEffectData warEffectData = new WarEffectData(triggerSkill, item, (BuffHandleTypeEnum)item.type);
            effects.Add(warEffectData);
        }
				
    }

    /// <summary>
    /// 把同个数组里的效果都加上额外的BUFF效果
    /// </summary>
    /// <param name="triggerSkill">触发器的效果.</param>
    public void addTriggerEffects(WarSkillEffect triggerSkill, List<WarSkillEffect> efts) {
        // Entries with id 129 are merged into the first HP effect through addCritEffect rather
        // than getting an entry of their own; if there is no HP effect, an error is logged and the
        // entry is dropped.
        foreach (WarSkillEffect item in efts) {


            //是暴击，暴击不参与
            if (item.id == 129) {
                WarEffectData warEffectData = getFirstHpEffect();
                if (warEffectData != null) {
                    warEffectData.addCritEffect(item);
                } else {
                    Debug.LogError("fetal error：暴击不能没有加减血");
                }
                continue;
            }

            BuffHandleTypeEnum effectType = getBuffHandleType(item);
            t_skillEffectBean bean = BeanFactory.getSkillEffectBeanByEftId(item.id);
        }
    }

    /// <summary>
    /// Id 8 maps to obtain whatever its type is, type 1 maps to takeEffect, and any other type is
    /// cast numerically; for example, type 3 becomes (BuffHandleTypeEnum)3.
    /// </summary>
    public BuffHandleTypeEnum getBuffHandleType(WarSkillEffect item) {

        BuffHandleTypeEnum result = BuffHandleTypeEnum.takeEffect;

        //是不是死亡

        if (item.id == 8)
        {
            result = BuffHandleTypeEnum.obtain;
            return result;
        }

        if (item.type == 1) //take_effect = 1;    //作用某效果
        {
            result = BuffHandleTypeEnum.takeEffect;
        } else {
            result = (BuffHandleTypeEnum)item.type;
        }
        return result;
    }

    /// <summary>
    /// Returns null, so id 129 entries in addTriggerEffects reach the error branch.
    /// </summary>
    public WarEffectData getFirstHpEffect() {
        return null;
    }

    /// <summary>
    /// 这个方法会把特殊效果如反弹的信息加入到主血量里
    /// </summary>
    public void updateHpInfo() {

        // Only MulHP entries lead to any action here, by going to addHpInfo; every other formula
        // type falls through with no change.
        foreach (WarEffectData warEff in effects) {
            switch (warEff.buffValueType) {
                case EBuffFormulaType.Value: //这里是数值 固定值
                    break;
                case EBuffFormulaType.MulHP://当前生命值
                    addHpInfo(warEff);
                    break;
                case EBuffFormulaType.MulAtk:

                    break;
                case EBuffFormulaType.MaxHP://最大生命值

                    break;
                case EBuffFormulaType.MulMaxHP://X%几率功能按最大生命回复
                    

                    break;
                case EBuffFormulaType.LostHP://损失生命值的X%

                    break;
                case EBuffFormulaType.WPhysicalAtk:

                    break;
                case EBuffFormulaType.WMagicAtk:

                    break;
                case EBuffFormulaType.WCrit:

                    break;
                case EBuffFormulaType.RealValue:

                    break;
            }
        }
    }

    /// <summary>
    /// 统一加减血
    /// </summary>
    public void addHpInfo(WarEffectData item) {

        // Only effects whose result is 0 are handled, and the target hero is looked up from the
        // effect's own targetHeroId.
        if (item.effect.result == 0) {
            c_warHero warHero = SingletonEx<BattleCtr>.Singleton.Model.GetWarHeroByID(item.effect.targetHeroId);

            //是否有暴击
            if (item.effect.id == 129) {
                if (!item.effect.effects.isNone()) {
                    
                }
			} else if (item.hp != null) {
		
			}
            
        }
    }
}
