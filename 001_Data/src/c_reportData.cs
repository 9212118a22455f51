/*
 * Expands one WarSkillEffect message and its nested effects, buffs and skills into a flat list of
 * ReportItemDesc lines. The constructor reads the effect's type and source, looks up the skill
 * bean for skill-type effects, then walks the tree depth-first so each entry is listed before its
 * children. Lines whose text comes out empty are dropped. getBuffHandleType decides the handle
 * type passed to each line's initEffect.
 */
using Data.Beans;
using Message;
using System.Collections.Generic;

public class c_reportData
{
    public WarSkillEffect skillSD;
    public t_skillBean bean;
    public c_warHero releaseRole;
    public List<ReportItemDesc> descList;

    public t_skillEffectBean eftBean;

    public BuffHandleTypeEnum buffhandleType;

    public WarSkillEffectTypeEnum triggerType = WarSkillEffectTypeEnum.skill;
    public WarDataSourceEnum sourceType = WarDataSourceEnum.skill;
    public c_reportData(WarSkillEffect skill)
    {
        descList = new List<ReportItemDesc>();
        skillSD = skill;
        // Must be set before the two calls below, which branch on these values.
        triggerType = (WarSkillEffectTypeEnum)skillSD.type;
        sourceType = (WarDataSourceEnum)skillSD.source;
        updateSkillEffect();
        updateShowReportItems();
    }

    public void updateSkillEffect()
    {
        switch (triggerType)
        {
            case WarSkillEffectTypeEnum.skill:
                bean = BeanFactory.getSkillBean(skillSD.id);
                break;
            case WarSkillEffectTypeEnum.takeEffect:
                break;
            case WarSkillEffectTypeEnum.buffTrigger:
                break;
            case WarSkillEffectTypeEnum.effectFail:
                break;
            case WarSkillEffectTypeEnum.buffFail:
                break;
            case WarSkillEffectTypeEnum.skillFail:
                break;
            case WarSkillEffectTypeEnum.attckCD:
                break;
        }
    }

    public void updateBuildingBuff()
    {

    }

    public void updateShowReportItems()
    {
        descList.Clear();
        // The root effect is described first, passed as both trigger and effect, followed by its
        // direct children in the order effects, buffs, skills.
        addTriggerEffectSelf(skillSD, skillSD);
        addReportDescItem(skillSD, skillSD.effects);
        addReportDescItem(skillSD, skillSD.buffs);
        addReportDescItem(skillSD, skillSD.skills);
    }

    public void getShowReportDescItems(Message.WarSkillEffect triggerEffect)
    {

    }
    public void addDescItem(ReportItemDesc descItem)
    {
        // Null items and items with empty text are skipped, so descList only holds lines that show
        // text.
        if (descItem != null && !StringExtension.isNullOrEmpty(descItem.desc))
        {
            descList.Add(descItem);
        }
    }

    public void addTriggerEffectSelf(WarSkillEffect triggerSkill, WarSkillEffect item)
    {
        ReportItemDesc t_desc = new ReportItemDesc();
        t_desc.initEffect(triggerSkill, item, getBuffHandleType(item));
        addDescItem(t_desc);
    }

    public void addReportDescItem(WarSkillEffect triggerSkill, List<WarSkillEffect> efts)
    {

        // Each entry is added before its own children, giving depth-first order. Nested effects
        // and skills take the current entry as their trigger, while nested buffs keep the outer
        // trigger.
        foreach (WarSkillEffect effect in efts)
        {
            BuffHandleTypeEnum t_handleType = getBuffHandleType(effect);

            t_skillEffectBean effectBean = BeanFactory.getSkillEffectBeanByEftId(effect.id);

            ReportItemDesc t_desc = new ReportItemDesc();
            t_desc.initEffect(triggerSkill, effect, t_handleType);
            addDescItem(t_desc);

            if (effect.effects != null && effect.effects.Count > 0)
            {
                addReportDescItem(effect, effect.effects);
            }
            if (effect.buffs != null && effect.buffs.Count > 0)
            {
                addReportDescItem(triggerSkill, effect.buffs);
            }
            if (effect.skills != null && effect.skills.Count > 0)
            {
                addReportDescItem(effect, effect.skills);
            }
        }

    }

    public BuffHandleTypeEnum getBuffHandleType(WarSkillEffect item)
    {
        BuffHandleTypeEnum type = BuffHandleTypeEnum.takeEffect;
        // Id 8 is treated as obtain whatever its type; other ids go by effect type, and any type
        // not listed keeps takeEffect.
        if (item.id == 8)
        {
            type = BuffHandleTypeEnum.obtain;
        }
        else
        {

            switch ((WarSkillEffectTypeEnum)item.type)
            {
                case WarSkillEffectTypeEnum.skill:
                    type = BuffHandleTypeEnum.takeEffect;
                    break;
                case WarSkillEffectTypeEnum.takeEffect:
                    type = BuffHandleTypeEnum.takeEffect;
                    break;
                case WarSkillEffectTypeEnum.buffTrigger:
                    type = BuffHandleTypeEnum.buffTrigger;
                    break;
                // effectFail, buffFail and attckCD map to invalid, while skillFail maps to
                // takeEffect.
                case WarSkillEffectTypeEnum.effectFail:
                    type = BuffHandleTypeEnum.invalid;
                    break;
                case WarSkillEffectTypeEnum.buffFail:
                    type = BuffHandleTypeEnum.invalid;
                    break;
                case WarSkillEffectTypeEnum.skillFail:
                    type = BuffHandleTypeEnum.takeEffect;
                    break;
                case WarSkillEffectTypeEnum.attckCD:
                    type = BuffHandleTypeEnum.invalid;
                    break;
            }

        }
        return type;
    }

}
