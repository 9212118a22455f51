/*
 * Holds one skill's configured fields, the targets chosen for it and a cooldown timer that runs on
 * battle time. SetCD starts the countdown, UpdateEx subtracts the battle delta time on each tick
 * until it reaches zero, and isCDOver reports when the skill is ready again. initNormalAttack
 * builds the skill's effect object from the battle model's soldier effect data.
 */
using UnityEngine;
using System.Collections.Generic;
using Message;
using Data.Beans;
using System;

public class SkillData
{
	public c_WarSkillEffect skillDamage;
	
	public List<Unit> targets = new List<Unit>();

    public int index;

    public SkillTypeEnum skillType;
    

    public Unit target
    {
        get
        {
            // Returns the first added target, or null when none has been added.
            return targets.Count <= 0 ? null : targets[0];
        }
    }

    public int id;
    public string name;
    public int quality;
    public int isDefault;
    public int showtype;
    public int preSkillID;
    public string icon;
    public int type;
    public int costType;
    public int releaseType;
    public int damgeType;
    public int invincible;
    public int releaseEftid;
    public int flyEftid;
    public int hitEftid;
    public int animState;
    public string desc;
    public int funtype;
    public string funtypeval;
    #region CD_ENERGY_RELATED

    float leftCD = 0f;
	private bool mIsCDOver = true;

	public bool isCDOver
	{
		get
		{
			return mIsCDOver;
		}
	}

	public float CD
	{
		get
		{
			return leftCD;
		}
	}

	public void SetCD(float _time)
	{
		leftCD = _time;
		mIsCDOver = false;
	}

	public void UpdateEx()
	{
		if(!mIsCDOver)
		{	
			// Example: with leftCD at 0.5 and a deltaTime of 0.2, the value goes 0.3, 0.1, then
			// -0.1 on the third tick, where it is clamped to 0 and the skill becomes ready.
			leftCD -= TimeInfoMgrBattle.deltaTime;
			if(leftCD <= 0f)
			{
				leftCD = 0;
				mIsCDOver = true;
			}
		}
	}

	public void addTarget(Unit targetUnit)
    {
        targets.Add(targetUnit);
    }
	public int CostVal;

	#endregion

    // 升级数据
    public SkillUpgradeData upgradeData;

    public void Destory()
	{
	}

    public void initNormalAttack(t_soldierBean soldierBean)
	{
        // The effect object is filled from the soldier's effect data, which the battle model looks
        // up by the soldier's t_id.
        skillDamage = new c_WarSkillEffect(null);
        skillDamage.InitNormalAttack(SingletonEx<BattleCtr>.Singleton.Model.GetSoldierEft(soldierBean.t_id));
	}
}
