/*
 * Creates and tracks a unit's visual effects: one reusable effect per animation state, hit effects
 * capped by a count of live instances, trail effects, and projectiles that fly to a target. Every
 * effect goes through createUnitEffect, which asks the EftSys for an instance, looks up its
 * EftData and parents it to an attach point that GetUnitHandlePos picks from the data's hang type.
 * SetUnit and SetEftSys must both be called before anything is played, because creation reads unit
 * and eftSys. The pause flag set by SetPause is copied onto each new effect. Projectiles that deal
 * damage get a trigger collider and are registered with the unit's attacker.
 */
using UnityEngine;
using System.Collections.Generic;
using System;
using Data.Beans;
using Message;


public class UnitEft
{
	/// <summary>
	//动作性Eft Key:AnimStateEnum
	/// </summary>
	public Map<AnimStateEnum, GameObject> motionEfts = new Map<AnimStateEnum, GameObject>();

	///击中Eft
	public Map<int, int>	hitEfts = new Map<int, int>();

	///抛射eft
	public Map<int, GameObject> trailEfts = new Map<int, GameObject>();

	
	/// <summary>
	/// 目标
	/// </summary>
	public Unit unit;

	/// <summary>
	/// 动画
	/// </summary>
    UnitMoveMono mActmono;

    /// <summary>
    /// Supplies effect instances and the shared effect root, and receives pause changes; it is used
    /// by every creation path.
    /// </summary>
    EftSys eftSys;

	/// <summary>
	/// 击中的cd
	/// </summary>
	public float hitCD = 1;

    /// <summary>
    /// Reset to 0 whenever a hit effect is requested and advanced in update, so it measures the
    /// time since the last hit.
    /// </summary>
    public float curHitCD;
    /// <summary>
    /// Pause state applied to effects created from now on; SetUnit clears it.
    /// </summary>
    bool misPause;

    public void SetUnit(Unit _unit)
    {
        unit = _unit;
        misPause = false;
	}
    public void SetEftSys(EftSys eftSys){
        this.eftSys = eftSys;
    }
	
	/// <summary>
	/// Destroys only the motion effects and empties their map; hit effects are left alone, and
	/// trail effects are removed by DestroyTrailEft.
	/// </summary>
	public void Destory()
	{

		List<AnimStateEnum> list = new List<AnimStateEnum>();
		list.AddRange(motionEfts.Container.Keys);

		foreach(AnimStateEnum key in list)
		{
			GameObject eft = motionEfts.get(key);
            GameObject.DestroyImmediate(eft);
		}
		motionEfts.clear();
	}

    public void DestroyTrailEft()
    {
        trailEfts.DestroyAllObj();
    }
    /// <summary>
    /// Plays every trail entry of the normal skill. Entry i attaches with suffix i+1 and is stored
    /// under key i, so DestroyTrailEft can remove all of them.
    /// </summary>
    public void PlayTrailEft() {
        var skill = unit.unitSkill.NormalSkill;
        var list = skill.skillDamage.GetEftDatas(UnitEftType.trail);
        if (!list.isNone())
        {
            for (int i = 0; i < list.Count; i++)
            {
                var eftObj = PlayEft(list[i].id, unit, i);
                if (eftObj != null)
                {
                    trailEfts.add(i, eftObj);
                }
            }
        }
    }

    /// <summary>
    /// 统一管理的方法
    /// </summary>
    public GameObject PlayEft(int eftId, Unit eftPos = null, int eftIndex = 0)
    {
        // Turns the zero-based index into a two-digit attach-point suffix: index 0 gives "01",
        // index 8 gives "09" and index 9 gives "10".
        int mKey = eftIndex + 1;
        string suffix = mKey < 10 ? "0" + mKey : mKey.ToString();
        return createUnitEffect(eftId, eftPos, suffix);
    }

    public GameObject createUnitEffect(int eftId, Unit eftPos = null, string eftSuffix = "01")
    {
        // -1 means no effect is configured, as happens in playMotionStateEft when no entry
        // matches, so nothing is created.
        if (eftId == -1)
        {
            return null;
        }
        bool isOut = false;
        bool isDir = false;
        // The instance is created at the origin and then placed by reparenting it to the attach
        // point below.
        var effScript = eftSys.instantiateEft(eftId, Vector3.zero);

		var eftObj = effScript.gameObject;
		var eftData = EftDataList.getEftById(eftId);

		effScript.mUnit = unit;
		effScript.eftData = eftData;
		
		// When the EftData is missing, the hang type falls back to enum value 0. The hang type
		// decides both the parent transform and the out flag.
		var eftHangType = (EffectHangTypeEnum)(eftData == null ? 0 : eftData.hangType);
        var pos = GetUnitHandlePos(eftPos, eftHangType, out isOut, out isDir, eftSuffix);
        GraphTools.ResetTransformParent(effScript.transform, pos.transform);

		if (isOut)
		{
			// Unity's parent setter keeps the world position, so an "out" effect stays where the
			// attach point put it but no longer moves with the unit.
			effScript.transform.parent = eftSys.mEffectRoot.transform;
		}
		if (isDir)
		{
            UnitRole hero = unit as UnitRole;
			effScript.transform.forward = hero.unitMove.rotationTS.forward;
		}
		// Effects created while the unit is paused start out paused too.
		SetEffectFllowPause(effScript);

		return eftObj;
	}

	/// <summary>
	/// 播放动作性的Eft
	/// </summary>
    public GameObject playMotionStateEft(AnimStateEnum animState)
	{
		// Maps the animation state to an effect type from the normal skill, hides the effects of
		// all other states, then shows this state's effect. The effect is created on first use and
		// reused after that.
		TestBehavior.TestUnit(unit);

        EffectHangTypeEnum eftHangType = EffectHangTypeEnum.None;
		int eftId = -1;
		UnitEftType eftType = UnitEftType.invalid;

		// run shares the walk effect type. States that set no type keep invalid, and eftId stays
		// -1 unless the lookup below finds an entry for that type.
		switch(animState)
        {
            //待机
            case AnimStateEnum.idle:
                {
					eftType = UnitEftType.idle;
                    break;
                }
            case AnimStateEnum.fightIdle:
                {
					eftType = UnitEftType.fightIdle;
                    break;
                }
            //仅引擎调试可用
            case AnimStateEnum._Run:
                {
                    break;
                }
            //仅引擎调试可用
            case AnimStateEnum._Skill1:
                {
                    break;
                }
            //移动
            case AnimStateEnum.walk:
                {
					eftType = UnitEftType.walk;
                    break;
                }
            //设置为跑步后，没有power 怪物跑，英雄走
            case AnimStateEnum.run:
                {
					eftType = UnitEftType.walk;
                    break;
                }
            case AnimStateEnum.cheer:
                {
                    break;
                }
            //死亡
            case AnimStateEnum.dead:
                {
					eftType = UnitEftType.dead;
                    break;
                }
            //攻击
            case AnimStateEnum.attack1:
                {
					eftType = UnitEftType.fire;
                    break;
                }
            //受击
            case AnimStateEnum.beHitBack:
			{
				break;
			}
            default:break;
        }
		// Only the "all" state changes anything here: it sets effect id 1, which the skill lookup
		// below replaces whenever it finds an entry.
		switch(animState)
		{
			case AnimStateEnum.all:
			{
				eftHangType = EffectHangTypeEnum.None;
				eftId = 1;
				
				break;
			}
			case AnimStateEnum.None:
			case AnimStateEnum.injured:
			case AnimStateEnum.dead:
			case AnimStateEnum.attack1:
			case AnimStateEnum.attack2:
			default:
			{
				break;
			}

		}

        var skillData = unit.unitSkill.NormalSkill;
        var skillEftPara = skillData.skillDamage.GetEftData(eftType);
        if (skillEftPara != null)
        { 
            eftId = skillEftPara.id;
        }
        // Other states' effects are deactivated rather than destroyed, so switching back to a
        // state reactivates its stored instance.
        foreach(var key in motionEfts.Container.Keys)
        {
            if (key != animState)
            {
                var everyEft = motionEfts.get(key);
                if (everyEft != null)
                {
                    everyEft.SetActive(false);
                }
            }
        }

		var eft = motionEfts.get(animState);

		///如果没生成过，就生成
		if(eft == null)
		{
            // Created with suffix "01" on this unit. When eftId is -1, nothing is created and null
            // is returned.
            eft = PlayEft(eftId, unit);
		}

		if(eft != null)
		{
			// Stored under the state, so the next call for it finds this instance instead of
			// creating another.
			motionEfts.add(animState, eft);
			eft.SetActive(true);
		}

		return eft;
	}

	/// <summary>
	/// 播放技能Eft
	/// </summary>
	public GameObject PlayEftAtPos(SkillData skill, UnitEftType type, Vector3 pos)
	{
        // Uses only the first configured entry of the type. pos is applied as a local position
        // relative to whatever parent createUnitEffect chose.
        var list = GetSkillEftId(skill, type, 0);
		if(list == null)
		{
			return null;
		}
		var eftId = list.id;
        var obj = createUnitEffect(eftId, unit);
		if(obj != null)
		{
			obj.transform.localPosition = pos;
		}

		return obj;
	}

	public void PlayEftBeHit(SkillData skill, Vector3 pos, Vector3 forward)
	{
	}

	/// <summary>
	/// Called when an effect ends. Lowers the live count for that effect's id, and ignores ids that
	/// were never counted.
	/// </summary>
	public void EffectEndCallBack(EffectMono obj)
	{
		EftData eftData = obj.eftData;
		if(eftData != null)
		{
			var effectId = eftData.id;
            
			if(hitEfts.ContainsKey(effectId))
			{
                int num = hitEfts.get(effectId) - 1;
				hitEfts.Container[effectId] =  num;
			}
		}
	}

	/// <summary>
	/// 播放受击Eft
	/// </summary>
	public GameObject PlayEftBeHitOne(SkillData skill, Vector3 pos, Vector3 forward, int eftIndex = 0)
	{
        // Restarts the time-since-last-hit counter even when no effect ends up being played.
        curHitCD = 0;
        var eftData = skill.skillDamage.GetEftData(UnitEftType.hit, eftIndex);
		if(eftData == null)
		{
			return null;
		}

        // The cap is tighter at PlaySpeed.Three: a new instance is skipped when more than 1 is
        // live there (so at most 2), and otherwise when more than 2 are live (so at most 3).
        int rate = SingletonEx<BattleCtr>.Singleton.Model.playSpeed == PlaySpeed.Three ? 1 : 2;
		///一次播放太多的话不播放
		if(hitEfts.get(eftData.id) > rate)
		{
			return null;
		}
        
		var obj = createUnitEffect(eftData.id, unit);
		var effect = obj != null ? obj.getOrAddComponent<EffectMono>() : null;
		
		if(effect != null)
		{
			// hitEfts maps each hit effect id to its number of live instances. The count rises
			// here and falls in EffectEndCallBack.
			if(hitEfts.ContainsKey(eftData.id))
			{
                int num = hitEfts.get(eftData.id) + 1;
				hitEfts.add(eftData.id, num);
			}
			else
			{
				hitEfts.add(eftData.id, 1);
			}

			// The end callback lowers the count again, so the cap counts only instances that are
			// still playing.
			effect.mCallBack = EffectEndCallBack;
			// For hang type 10, the effect moves to the given world hit point and faces along
			// forward instead of staying at its attach point.
			if(eftData.hangType == 10)
			{
				obj.transform.position = pos;
				obj.transform.forward = forward;
			}			
		}
	
		return obj;
	}
    /// <summary>
    /// 播放飞行特效. 处理创建单体飞行特效的排序
    /// </summary>
    /// <param name="skill">Skill.</param>
    public void PlayEftToShoot(SkillData skill, UnitEftType type, Unit beHit, bool isAttack = true)
    {
        // Fires one projectile for each configured entry, passing the index and the total so each
        // one gets its own suffix and Bezier side.
        var eftDatas = skill.skillDamage.GetEftDatas(type);
        if (eftDatas == null || eftDatas.Count < 1)
        {
            return;
        }
        for (int i = 0; i < eftDatas.Count; i++)
        {
            PlayEftToShootOne(skill, type, beHit, isAttack, i, eftDatas.Count);
        }
    }

    public GameObject PlayEftToShootOne(SkillData skill, UnitEftType type, Unit beHit, bool isAttack = true, int eftIndex = 0, int total = 0)
    {
        var eftData = GetSkillEftId(skill, type, eftIndex);
        if (eftData == null)
        {
            return null;
        }
        var eftId = eftData.id;
        int mKey = eftIndex + 1;
        string suffix = mKey < 10 ? "0" + mKey : mKey.ToString();

        // The projectile starts at this unit's attach point with the numbered suffix, so several
        // shots can leave from different points.
        var eftObj = createUnitEffect(eftId, unit, suffix);
        if (eftObj == null)
        {
            return null;
        }
        var effect = eftObj.GetComponent<EffectMono>();
        if (effect == null)
        {
            effect = eftObj.AddComponent<EffectMono>();
        }
        effect.eftIndex = eftIndex;
        var eftConfigData = effect.eftData;
        // Without config data, the object is returned as created: it neither flies nor gets a hit
        // box.
        if (eftConfigData == null)
        {
            return eftObj;
        }
        ///处理抛射类的配置信息
        bool isOut = false;
        bool isDir = false;
        // The destination is the target's hit attach point with the same suffix. FindHandleTrans
        // falls back to "01" and then to the bare name.
        var targetObj = this.GetUnitHandlePos(beHit, EffectHangTypeEnum.hit, out isOut, out isDir, suffix);

        ///设置飞行方式
        int flyAction = eftConfigData.flyAction;
        switch (flyAction)
        {
            case (int)EffectFlyTypeEnum.None:
                {
                    break;
                }
            case (int)EffectFlyTypeEnum.LiearFly:
                {
                    // LiearFly and RandomTranslate make the same follow call here, with the
                    // configured speed.
                    effect.SetEffectFollow(targetObj, eftConfigData.flySpeed);
                    break;
                }

            case (int)EffectFlyTypeEnum.RandomTranslate:
                {
                    effect.SetEffectFollow(targetObj, eftConfigData.flySpeed);
                    break;
                }
            case (int)EffectFlyTypeEnum.Connect:
                {
                    // A connecting effect spans from the caster's own attach point, chosen by the
                    // effect's hang type, to the target's attach point.
                    var sourObj = GetUnitHandlePos(this.unit, (EffectHangTypeEnum)eftConfigData.hangType, out isOut, out isDir, suffix);
                    effect.SetEffectConnectTarget(sourObj, targetObj);
                    break;
                }
            case (int)EffectFlyTypeEnum.Bezier:
                {
                    // Even indices curve to one side and odd indices to the other, so paired
                    // projectiles mirror each other; a lone projectile (total below 2) picks its
                    // side at random.
                    var _isLeft = (eftIndex % 2 == 0);
                    //只有两个的时候随机
                    if (total < 2)
                    {
                        _isLeft = ToolsEx.GetRandom(0, 10) > 5;
                    }

                    effect.SetEffectBezierFly(targetObj, eftConfigData.flySpeed, _isLeft);
                    break;
                }

            default:
                {
                    Debug.LogError("unknowe effect flyaction :" + eftConfigData.flyAction);
                    break;
                }
        }

        //创建击中盒子
        if (isAttack)
        {
            // Only damaging shots get a collider; with isAttack false, the projectile is purely
            // visual.
            CreateEffectHitBox(effect, skill, beHit);
        }

        return eftObj;
    }

    /// <summary>
    /// hitType 0 means no collider. Otherwise a trigger BoxCollider goes on a child named
    /// effectcollider if one exists, else on the LineRenderer's object, else on a hidden cube added
    /// under the effect.
    /// </summary>
    private void CreateEffectHitBox(EffectMono _effect, SkillData _skill, Unit beHitUnit = null)
    {
        EftData _effectPara = _effect.eftData;

        if (_effectPara.hitType != 0)
        {

            
            var boxColliderTran = _effect.gameObject.FindScriptInChild<Transform>("effectcollider");
            var lineRend = _effect.gameObject.FindScriptSelf_Children<LineRenderer>();
            GameObject eftGo = null;
            if (lineRend != null && boxColliderTran == null)
            {
                var _box = lineRend.gameObject.getOrAddComponent<BoxCollider>();
                _box.isTrigger = true;
                eftGo = lineRend.gameObject;
            }
            else if (boxColliderTran == null)
            {
                // The clone child, if it exists, only supplies the rotation for the new box.
                var setDamageGo = _effect.transform.FindChild(_effect.eftData.name + "(Clone)");

                // A cube primitive already carries a BoxCollider and a renderer. The renderer is
                // disabled below, so only the trigger volume is left.
                boxColliderTran = GameObject.CreatePrimitive(PrimitiveType.Cube).transform;
                boxColliderTran.gameObject.name = "boxCollider";
                var _box = boxColliderTran.gameObject.getOrAddComponent<BoxCollider>();
                _box.isTrigger = true;
                eftGo = boxColliderTran.gameObject;
                boxColliderTran.parent = _effect.transform;
                boxColliderTran.localPosition = new Vector3(0, 0, 0);
                boxColliderTran.localScale = Vector3.one;
                var boxColliderRenderer = boxColliderTran.gameObject.GetComponent<Renderer>();
                boxColliderRenderer.enabled = false;
                // The size comes from the effect's colliderSize, in the cube's local space at unit
                // scale.
                _box.size = _effect.colliderSize;
                if (setDamageGo != null)
                {
                    boxColliderTran.localRotation = setDamageGo.localRotation;
                }
              
            }
            else
            {
                eftGo = boxColliderTran.gameObject;
                var _box = boxColliderTran.gameObject.getOrAddComponent<BoxCollider>();
                _box.isTrigger = true;
            }
            // The effect is registered with the attacker, together with the skill, the config and
            // the intended target, before its collider object is assigned.
            unit.mAttacker.SetEffectAttack(_effect, _skill, _effectPara, beHitUnit);   
            _effect.SetColliderGameObject(eftGo);
        }
    }

    /// <summary>
    /// Picks the attach transform for a hang type on target, or on this unit when target is null.
    /// _isOut is set only for hit, dead and attack_out, which makes createUnitEffect detach the
    /// effect after positioning it; isDir is never set to true here.
    /// </summary>
    public GameObject GetUnitHandlePos(Unit target, EffectHangTypeEnum type, out bool _isOut, out bool isDir, string suffix = "01") 
    {
        Transform trans = null;
        _isOut = false;
        isDir = false;

        if (target == null)
        {
            target = unit;
        }
        switch ((EffectHangTypeEnum)type)
        {
            case EffectHangTypeEnum.None:
                {
                    trans = eftSys.mEffectRoot.transform;
                    break;
                }
            //角色移动
            case EffectHangTypeEnum.Root_Move:
                {
                    trans = target.Root.transform;
                    break;
                }
            //角色移动 朝向
            case EffectHangTypeEnum.Root_Move_Rotation:
                {
                    trans = target.RootTS;
                    break;
                }
            // 角色绑定
            case EffectHangTypeEnum.Root_Out:
                {
                    trans = target.RootTS;
                    break;
                }
            //挂在手上 移动
            case EffectHangTypeEnum.Hand_Move_Rotation:
                {
                    // This hand case appends the suffix with no fallback name, so a missing
                    // numbered bone ends at the RootTS fallback below.
                    trans = target.Root.FindScriptInChild<Transform>(suffix == null ? "Dummy_hand_R" : "Dummy_hand_R" + suffix);
                    break;
                }
            //挂在手上 绑定
            case EffectHangTypeEnum.Hand_Out:
                {
                    trans = target.Root.FindScriptInChild<Transform>("Dummy_hand_R");
                    break;
                }
            //挂在武器上 移动
            case EffectHangTypeEnum.Weapon_Move_Rotation:
                {
                    trans = target.Root.FindScriptInChild<Transform>("Dummy_weapon_R");
                    break;
                }
            //挂在武器上 绑定
            case EffectHangTypeEnum.Weapon_Out:
                {
                    trans = target.Root.FindScriptInChild<Transform>("Dummy_weapon_R");
                    break;
                }
            //目标挂点 绑定
            case EffectHangTypeEnum.Target_Root_Out:
                {
                    trans = target.RootTS;
                    break;
                }

            //目标挂点 Movement 
            case EffectHangTypeEnum.Target_Root_Move:
                {
                    trans = target.RootTS;
                    break;
                }
            //碰撞盒子
            case EffectHangTypeEnum.Collider_Pos:
                {
                    trans = target.RootTS;
                    break;
                }
            case EffectHangTypeEnum.Target_Root_Out_noRotation:
                {
                    trans = target.RootTS;
                    break;
                }
            //攻击时间的挂点 
            case EffectHangTypeEnum.attack:
                {
                    // Every uiPos_ point goes through FindHandleTrans, so a model without the
                    // numbered point still resolves to its "01" or unsuffixed version.
                    trans = FindHandleTrans(target.Root, "uiPos_attack", suffix);
                    break;
                }
            //技能开始时候的挂点 
            case EffectHangTypeEnum.skill:
                {
                    trans = FindHandleTrans(target.Root, "uiPos_skill", suffix);
                    break;
                }
            //待机的挂点 
            case EffectHangTypeEnum.standby:
                {
                    trans = FindHandleTrans(target.Root, "uiPos_standby", suffix);
                    break;
                }
            //行走的挂点 
            case EffectHangTypeEnum.walk:
                {
                    trans = FindHandleTrans(target.Root, "uiPos_walk", suffix);
                    break;
                }
            //受Buff的特效的挂点 
            case EffectHangTypeEnum.buff:
                {
                    trans = FindHandleTrans(target.Root, "uiPos_buff", suffix);
                    break;
                }
            //受击的挂点 
            case EffectHangTypeEnum.hit:
                {
                    trans = FindHandleTrans(target.Root, "uiPos_hit", suffix);
                    _isOut = true;
                    break;
                }
            //死亡的挂点 
            case EffectHangTypeEnum.dead:
                {
                    trans = FindHandleTrans(target.Root, "uiPos_dead", suffix);
                    _isOut = true;
                    break;
                }
            //攻击的挂点 绑定
            case EffectHangTypeEnum.attack_out:
                {
                    trans = FindHandleTrans(target.Root, "uiPos_attack", suffix);
                    _isOut = true;
                    break;
                }
            //拖尾
            case EffectHangTypeEnum.trail:
                {
                    trans = FindHandleTrans(target.Root, "uiPos_trail", suffix);
                    _isOut = false;
                    break;
                }
            default:
                {
                    // Unknown hang types use this unit's root, not the target's.
                    trans = unit.Root.transform;
                    break;
                }
        }

        // Any bone or point that was not found falls back to the target's RootTS.
        if (trans == null)
        {
            trans = target.RootTS;
        }

        return trans.gameObject;
    }

    /// <summary>
    /// Tries name plus suffix, then name plus "01", then the bare name. For example, suffix "03"
    /// with uiPos_hit tries uiPos_hit03, uiPos_hit01 and uiPos_hit, and returns null if none
    /// exists.
    /// </summary>
    public Transform FindHandleTrans(GameObject obj, string name, string suffix)
    {
        var eventPos = obj.FindScriptInChild<Transform>(name + suffix);
        if (eventPos == null)
        {
            eventPos = obj.FindScriptInChild<Transform>(name + "01");
            if (eventPos == null)
            {
                eventPos = obj.FindScriptInChild<Transform>(name);
            }
        }
        return eventPos;
    }

    void SetEffectFllowPause(EffectMono _fllow)
    {
        _fllow.SetPause(misPause);
    }
    public void SetPause(bool isPause) 
    {
        // The flag is kept for effects created later and is also forwarded to the effect system.
        misPause = isPause;
        eftSys.SetPause(isPause);
    }
    public void update()
    {
        // Adds Time.fixedDeltaTime on each call, whatever update loop calls it.
        curHitCD+= Time.fixedDeltaTime;
    }

	public void updateHPAndBuff(c_WarSkillEffect skill)
	{
		// Hands the finished skill effect to the battle controller to show its result.
		SingletonEx<BattleCtr>.Singleton.ShowWarSkillEnd(skill);
	}
	

    //根据技能类型，获取技能特效id
    public EftData GetSkillEftId(SkillData skill, UnitEftType type, int eftIndex)
    {
        // Returns null when the skill has no effect object; otherwise returns the entry of the
        // given type at eftIndex.
        if (skill.skillDamage == null)
            return null;
        return skill.skillDamage.GetEftData(type, eftIndex);
    }
}
