/*
 * Supporting parts of a battle unit. AnimationMgr crossfades the unit's clips, counts the clip
 * length down with battle time in UpdateEx to fire a one-shot callback, and relays animation
 * events from UnitAnimationEventMono to subscribers along with the current clip name. UnitAttacker
 * wraps each effect attack in an AttackContainer, hands it to the effect, and drops containers
 * once they report isEnd; each container hits its target at intervals and raises mEndCallBack
 * once.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Events;

/// <summary>
/// 挂在角色模型上, 由模型找回角色
/// </summary>
public class ActorHolder : MonoBehaviour
{
    public Unit Owner;
    /// <summary>
    /// 调试: 显示飞行特效的路径点
    /// </summary>
    public bool isFire;
}

/// <summary>
/// 调试用: 只对选中的单位输出状态日志
/// </summary>
public class TestBehavior
{
    public static Unit testUnit;

    public static bool TestUnit(Unit unit)
    {
        // A null unit never matches, even while no test unit is selected.
        return unit != null && unit == testUnit;
    }
}

/// <summary>
/// 攻击目标
/// </summary>
public class TargetPackage
{
}

/// <summary>
/// 子弹: 显示物体和发射者
/// </summary>
public class BulletBase
{
    public GameObject showObj;
    public Unit ShootActor;
}

/// <summary>
/// 角色动画: 播放动作, 播完回调, 转发模型上的动画事件
/// </summary>
public class AnimationMgr
{
    private Unit mUnit;
    private Animation mAnimation;
    private AnimStateEnum mCurState = AnimStateEnum.None;
    private float mLeftTime;
    private UnityAction mCallBack;
    private bool mPause;
    private Event_Void_str_str mEndEvent;
    private Event_Void_str_str_str mColliderEvent;

    public AnimationMgr(Unit unit)
    {
        mUnit = unit;
        // The unit's Root must already exist; with no Animation in its children, clip lengths read
        // as 0 and nothing is played.
        mAnimation = unit.Root.GetComponentInChildren<Animation>();
        UnitAnimationEventMono eventMono = unit.Root.getOrAddComponent<UnitAnimationEventMono>();
        eventMono.mCallBack = OnAnimationEnd;
        eventMono.mColliderCallBack = OnAnimationCollider;
    }

    public float GetAnimationTime(AnimStateEnum state)
    {
        if (mAnimation == null)
        {
            return 0f;
        }
        AnimationClip clip = mAnimation.GetClipExt(AnimationExtension.getClipName(state));
        return clip == null ? 0f : clip.length;
    }

    public void PlayAnimationFade(AnimStateEnum state, UnityAction callback = null)
    {
        mCurState = state;
        mCallBack = callback;
        // Remaining time is the full clip length, so the callback fires when the clip would
        // finish; a missing clip gives 0 and the callback runs on the next UpdateEx.
        mLeftTime = GetAnimationTime(state);
        if (mAnimation != null)
        {
            mAnimation.CrossFadeExt(AnimationExtension.getClipName(state), 0.1f);
        }
    }

    public void UpdateEx()
    {
        // Without a callback nothing counts down, and a paused unit holds its remaining time.
        if (mPause || mCallBack == null)
        {
            return;
        }
        mLeftTime -= TimeInfoMgrBattle.deltaTime;
        if (mLeftTime <= 0)
        {
            // The field is cleared before the call so a callback that starts another animation
            // keeps the callback it installs.
            UnityAction callback = mCallBack;
            mCallBack = null;
            callback();
        }
    }

    public void SetPause(bool pause)
    {
        mPause = pause;
        if (mAnimation != null)
        {
            mAnimation.enabled = !pause;
        }
    }

    public void AddAnimationEvent(Event_Void_str_str evt)
    {
        mEndEvent += evt;
    }

    public void AddAnimationEvent(Event_Void_str_str_str evt)
    {
        mColliderEvent += evt;
    }

    public void deleteAnimationEvent(Event_Void_str_str evt)
    {
        mEndEvent -= evt;
    }

    public void deleteAnimationEvent(Event_Void_str_str_str evt)
    {
        mColliderEvent -= evt;
    }

    void OnAnimationEnd(string str)
    {
        if (mEndEvent != null)
        {
            mEndEvent(AnimationExtension.getClipName(mCurState), str);
        }
    }

    void OnAnimationCollider(string str)
    {
        if (mColliderEvent != null)
        {
            mColliderEvent(AnimationExtension.getClipName(mCurState), str, mUnit.mName);
        }
    }

    public void Destory()
    {
        // Only the subscribers are dropped; the event component still points here, so later events
        // find null delegates and do nothing.
        mCallBack = null;
        mEndEvent = null;
        mColliderEvent = null;
    }
}

/// <summary>
/// 一个特效的攻击: 按攻击属性在存活时间内间隔命中目标, 结束时回调
/// </summary>
public class AttackContainer
{
    public Event_Void mEndCallBack;

    private Unit mFrom;
    private Unit mTarget;
    private SkillData mSkill;
    private EffectMono mEffect;
    /// <summary>
    /// Defaults to one hit, so without SetAtkPropertie the first UpdateEx hits once and ends.
    /// </summary>
    private int mLeftCount = 1;
    private float mLeftTime;
    private float mPreTime;
    private float mNextTime;
    private bool mIsEnd;

    public AttackContainer(Unit from, EffectMono effect, SkillData skill, Unit target)
    {
        mFrom = from;
        mEffect = effect;
        mSkill = skill;
        mTarget = target;
    }

    public bool isEnd
    {
        get { return mIsEnd; }
    }

    public void SetAtkPropertie(AttackPropertyData data)
    {
        if (data == null)
        {
            return;
        }
        // A negative AtkCount never reaches 0 below, giving unlimited hits bounded by LiveTime.
        mLeftCount = data.AtkCount;
        mLeftTime = (float)data.LiveTime;
        mPreTime = (float)data.AtkPreTime;
        mNextTime = 0;
    }

    public void UpdateEx()
    {
        if (mIsEnd)
        {
            return;
        }
        mNextTime -= TimeInfoMgrBattle.deltaTime;
        mLeftTime -= TimeInfoMgrBattle.deltaTime;
        // Example: AtkCount 3, AtkPreTime 0.3, LiveTime 1 hits at about 0, 0.3 and 0.6 seconds and
        // ends on the third hit; AtkCount -1 hits at 0, 0.3, 0.6 and 0.9 and ends once LiveTime
        // runs out.
        if (mNextTime <= 0 && mLeftCount != 0)
        {
            Hit();
            mNextTime = mPreTime;
            if (mLeftCount > 0)
            {
                mLeftCount--;
            }
        }
        // && binds tighter than ||, so the time limit only applies when the hit interval is
        // positive.
        if (mLeftCount == 0 || mLeftTime < 0 && mPreTime > 0)
        {
            // mIsEnd makes the early return above stop further hits, so mEndCallBack runs once.
            mIsEnd = true;
            if (mEndCallBack != null)
            {
                mEndCallBack();
            }
        }
    }

    void Hit()
    {
        // A dead or missing target skips the hit but still uses up a count.
        if (mTarget == null || mTarget.isDead || mTarget.unitEft == null)
        {
            return;
        }
        Vector3 pos = mEffect.transform.position;
        Vector3 forward = mTarget.RootTS.position - mFrom.RootTS.position;
        mTarget.unitEft.PlayEftBeHitOne(mSkill, pos, forward);
    }
}

/// <summary>
/// 角色的攻击组件: 管理自己发出的特效攻击
/// </summary>
public class UnitAttacker
{
    private Unit mUnit;
    private List<AttackContainer> mAttacks = new List<AttackContainer>();

    /// <summary>
    /// Must be called before SetEffectAttack; each container's hits read this unit's root position.
    /// </summary>
    public void SetUnit(Unit unit)
    {
        mUnit = unit;
    }

    public void SetEffectAttack(EffectMono effect, SkillData skill, EftData eftData, Unit beHit)
    {
        AttackContainer attack = new AttackContainer(mUnit, effect, skill, beHit);
        effect.SetAttackerCounter(attack, skill);
        mAttacks.Add(attack);
    }

    public void Update()
    {
        // Containers are not advanced here; this only drops those that have ended.
        mAttacks.RemoveAll(a => a.isEnd);
    }

    public void Destory()
    {
        mAttacks.Clear();
    }
}
