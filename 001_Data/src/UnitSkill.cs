/*
 * Holds a unit's skill list, tracks the skill in progress and gates use by cooldown. SetUnit must
 * run first: it stores the unit and subscribes to the skill-end event that clears the current
 * skill, and Destory unsubscribes. UseSkill returns a skill only when none is in progress, the id
 * is equipped and the cooldown is over; it neither sets CurSkill nor starts the cooldown.
 */
using UnityEngine;
using System.Collections.Generic;
using Message;

using Data.Beans;

public class UnitSkill
{
    private Unit unit;

    public List<SkillData> skills = new List<SkillData>();

    private SkillData curSkill;
    public SkillData CurSkill
    {
        get
        {
            return curSkill;
        }
        set
        {
            curSkill = value;

        }
    }

    public SkillData NormalSkill
    {
        get
        {
            // The normal attack is the first skill whose index is 0, or null if there is none.
            foreach (var skill in skills)
            {
                if (skill.index == 0)
                {
                    return skill;
                }
            }
            return null;
        }
    }

    public void SetUnit(Unit _unit)
    {
        unit = _unit;
        unit.addListener(WarEvtId.Unit_Skill_End, OnSkillEnd);
    }

    private void OnSkillEnd(object _par)
    {
        curSkill = null;
    }

    public virtual SkillData AddSkill(SkillData skill)
    {
        skills.Add(skill);
        return skill;
    }

    public SkillData UseSkill(int id)
    {
        // While a skill is in progress, every request is refused.
        if (curSkill != null)
        {
            return null;
        }

        var skill = getSkill(id);

        if (skill == null)
        {
            Debug.LogError("Skill not equip:" + id);
            return null;
        }

        if (!CheckSkillCanUse(skill))
        {
            return null;
        }
        
        return skill;
    }

    public void SetSkillCD(SkillData skill)
    {
		// Restarts the countdown from the skill's current remaining time, since CD returns leftCD.
		// A skill that is already ready gets 0 and becomes ready again on the next UpdateEx.
		skill.SetCD(skill.CD);
		CommonCD();
    }

	private void CommonCD()
	{
	}

    private bool CheckSkillCanUse(SkillData skill)
    {       
        if (!skill.isCDOver)
        {
			return false;
		}
		return true;
    }

    public SkillData CanUseSkill(SkillData skill)
    {
        if (skill == null)
        {
            return null;
        }
		if (!CheckSkillCanUse(skill))
		{
			return null;
		}
        return skill;
    }

    private SkillData getSkill(int id)
    {
        for (int i = 0; i < skills.Count; i++)
        {			
            if (id == skills[i].id)
            {
                return skills[i];
            }
        }
        return null;
    }

    public void Destory()
    {
        unit.removeListener(WarEvtId.Unit_Skill_End, OnSkillEnd);
        for (int i = 0; i < skills.Count; i++)
        {
            skills[i].Destory();
        }
    }

    public void UpdateEx()
    {
        // Advances the cooldown of each skill by one battle tick.
        for (int i = 0; i < skills.Count; i++)
        {
            skills[i].UpdateEx();
        }
    }
}
