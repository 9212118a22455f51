/*
 * Defines the actor states a unit's state machine switches between: idle, moving to a point,
 * following a target, facing it, attacking, being hit and dying. Each constructor takes its weight
 * from UnitMotionTable for a matching motion, and OnEnter starts an animation or movement on the
 * shared unit. States report completion by setting isEnd, usually from an animation or movement
 * callback. Where a state overrides OnLeave, it stops movement or clears the flag it set on entry,
 * so those flags hold only while the state is active.
 */
using UnityEngine;

/// <summary>
/// 待机
/// </summary>
public class ActorIdleState : UnitStateOnce
{
    public ActorIdleState()
    {
        setWeight(UnitMotionTable.instance.GetStateSet(UnitMotionEnum.idle));
    }

    public override int GetStateId()
    {
        return (int)UnitStateEnum.ActorIdle;
    }

    public override void OnEnter(object obj = null)
    {
        base.OnEnter(obj);
        unit.playAnimState(AnimStateEnum.idle);
    }
}

/// <summary>
/// 移动到目标点
/// </summary>
public class ActorMoveState : UnitStateOnce
{
    /// <summary>
    /// Must be set before the state is entered, since OnEnter reads it once to start the move.
    /// </summary>
    public Vector3 targetPos;

    public ActorMoveState()
    {
        setWeight(UnitMotionTable.instance.GetStateSet(UnitMotionEnum.walk));
    }

    public override int GetStateId()
    {
        return (int)UnitStateEnum.ActorMove;
    }

    public override void OnEnter(object obj = null)
    {
        base.OnEnter(obj);
        unit.playAnimState(AnimStateEnum.walk);
        unit.unitMove.SetMoveToPos(targetPos, OnMoveEnd);
    }

    /// <summary>
    /// unitMove calls this when the move finishes; the int argument is ignored.
    /// </summary>
    void OnMoveEnd(int value)
    {
        isEnd = true;
    }

    public override void OnLeave()
    {
        base.OnLeave();
        unit.StopMove();
    }
}

/// <summary>
/// 跟随目标直到进入攻击距离
/// </summary>
public class ActorMoveToActorState : UnitStateOnce
{
    public ActorMoveToActorState()
    {
        setWeight(UnitMotionTable.instance.GetStateSet(UnitMotionEnum.walk));
    }

    public override int GetStateId()
    {
        return (int)UnitStateEnum.ActorMoveToActor;
    }

    public override void OnEnter(object obj = null)
    {
        base.OnEnter(obj);
        // Without a valid target the state ends at once and no movement is started.
        if (!unit.isValidTarget)
        {
            isEnd = true;
            return;
        }
        unit.playAnimState(AnimStateEnum.walk);
        // The follow call gets the unit's d_atkDistance along with the end callback.
        unit.unitMove.SetTargetFllow(unit.target.RootTS, OnMoveEnd, unit.info.d_atkDistance);
    }

    void OnMoveEnd(int value)
    {
        // Reaching the end of the follow is what marks the target as in attack range for later
        // states.
        unit.isTargetInAttackRang = true;
        isEnd = true;
    }

    public override void OnUpdate()
    {
        base.OnUpdate();
        // Ends the follow if the target stops being valid while the unit is still moving.
        if (!unit.isValidTarget)
        {
            isEnd = true;
        }
    }

    public override void OnLeave()
    {
        base.OnLeave();
        // Runs on every exit, including an early end, so leaving the state also stops the unit.
        unit.StopMove();
    }
}

/// <summary>
/// 转向目标
/// </summary>
public class ActorFaceToActorState : UnitStateOnce
{
    public ActorFaceToActorState()
    {
        setWeight(UnitMotionTable.instance.GetStateSet(UnitMotionEnum.idle));
    }

    public override int GetStateId()
    {
        return (int)UnitStateEnum.ActorFaceToActor;
    }

    public override void OnEnter(object obj = null)
    {
        base.OnEnter(obj);
        if (unit.isValidTarget)
        {
            unit.unitMove.SetTargetFace(unit.target.RootTS);
        }
        // isRotateFinish is set and the state ends in the same OnEnter call that requests the
        // turn, even when there is no valid target.
        unit.isRotateFinish = true;
        isEnd = true;
    }
}

/// <summary>
/// 普通攻击: 播攻击动作并发出攻击特效
/// </summary>
public class ActorAttackState : UnitStateOnce
{
    public ActorAttackState()
    {
        setWeight(UnitMotionTable.instance.GetStateSet(UnitMotionEnum.nor_Attack));
    }

    public override int GetStateId()
    {
        return (int)UnitStateEnum.ActorAttack;
    }

    public override void OnEnter(object obj = null)
    {
        base.OnEnter(obj);
        if (!unit.isValidTarget)
        {
            isEnd = true;
            return;
        }
        // The flag and both counters change only when a valid target exists; attackCount and
        // totalAttackCount each rise by one per entry.
        unit.isAttacking = true;
        unit.attackCount++;
        unit.totalAttackCount++;
        // The animation's end callback ends the state; the normal attack skill is started right
        // after the animation begins.
        unit.playAnimState(AnimStateEnum.attack1, OnAttackEnd);
        unit.UseNormalAttackSkill();
    }

    void OnAttackEnd()
    {
        isEnd = true;
    }

    public override void OnLeave()
    {
        base.OnLeave();
        // Cleared on any exit, so an interrupted attack does not leave isAttacking set.
        unit.isAttacking = false;
    }
}

/// <summary>
/// 受击
/// </summary>
public class ActorHurtState : UnitStateOnce
{
    public ActorHurtState()
    {
        setWeight(UnitMotionTable.instance.GetStateSet(UnitMotionEnum.injure));
    }

    public override int GetStateId()
    {
        return (int)UnitStateEnum.ActorBeHit;
    }

    public override void OnEnter(object obj = null)
    {
        base.OnEnter(obj);
        // BeHit stays true from entry until OnLeave, however the state ends.
        unit.BeHit = true;
        unit.playAnimState(AnimStateEnum.injured, OnHurtEnd);
        unit.dispatchEvent(WarEvtId.Unit_State_Injure);
    }

    void OnHurtEnd()
    {
        isEnd = true;
    }

    public override void OnLeave()
    {
        base.OnLeave();
        unit.BeHit = false;
    }
}

/// <summary>
/// 死亡: 播死亡动作, 播完后隐藏
/// </summary>
public class ActorDeadState : UnitStateOnce
{
    public ActorDeadState()
    {
        setWeight(UnitMotionTable.instance.GetStateSet(UnitMotionEnum.dead));
    }

    public override int GetStateId()
    {
        return (int)UnitStateEnum.ActorDead;
    }

    /// <summary>
    /// Answers false whatever state is passed in.
    /// </summary>
    public override bool CheckConvert_FSM(UnitStateOnce _predata)
    {
        return false;
    }

    public override void OnEnter(object obj = null)
    {
        base.OnEnter(obj);
        unit.SetDead(true);
        unit.StopMove();
        unit.unitEft.playMotionStateEft(AnimStateEnum.dead);
        unit.dispatchEvent(WarEvtId.Unit_State_Dead);
        unit.UnitDead();
        // This state never sets isEnd; its only callback hides the root object when the death
        // animation finishes.
        unit.playAnimState(AnimStateEnum.dead, OnDeadEnd);
    }

    void OnDeadEnd()
    {
        // The null check covers a root that is already cleared when the callback runs.
        if (unit.Root != null)
        {
            unit.Root.SetActive(false);
        }
    }
}
