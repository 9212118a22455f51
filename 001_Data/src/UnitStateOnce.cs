/*
 * A one-shot state, held by the machine as its single current state. Its FSM hooks let it refuse a
 * successor or a new continuous state, and when it enters it handles each continuous state.
 * SetUnit registers its two animation callbacks on the unit's animator, and OnLeave removes them
 * again.
 */
using System;
using UnityEngine;

public class UnitStateOnce : UnitState
{
    protected UnitStateWeight weight;

    public UnitStateWeight Weight
    {
        get { return weight; }
    }

    public UnitStateOnce()
    {
        // none has no entry in the motion table, so weight stays null until setWeight is called.
        setWeight(UnitMotionTable.instance.GetStateSet(UnitMotionEnum.none));
    }

    public override void OnEnter(System.Object obj = null)
    {
        // base resets time before the continuous states are handled.
        base.OnEnter(obj);
        if (unit != null && unit.machine != null)
        {
            unit.machine.ExeContinueState(this);
        }
    }

    public virtual bool CheckConvert_FSM(UnitStateOnce _predata)
    {
        return true;
    }

    public virtual bool CheckConvertContinue_FSM(UnitStateContinue _StateSustain)
    {

        return true;
    }
    public virtual void CombineConvert_FSM(UnitStateOnce _predata)
    {
    }
    public virtual void HandleContinueState_FSM(UnitStateContinue _predata)
    {
    }

    public override string ToString()
    {
        return weight.mStateEnum.ToString();
    }

    /// <summary>
    /// The machine calls this on every entry, before OnEnter, and each call registers both
    /// callbacks.
    /// </summary>
    public override void SetUnit(Unit _unit)
    {
        base.SetUnit(_unit);
        unit.mAnimator.AddAnimationEvent(new Event_Void_str_str(UnitAnimationEnd));
        unit.mAnimator.AddAnimationEvent(new Event_Void_str_str_str(UnitAnimationColliderCallBack));
    }

    public virtual void setWeight(UnitStateWeight weight)
    {
        this.weight = weight;
    }

    protected virtual void UnitAnimationEnd(string _str, string _str1)
    {

    }

    protected virtual void UnitAnimationColliderCallBack(string _str, string _str1, string _str2)
    {

    }

    /// <summary>
    /// base runs first so exit logging happens before the callbacks are removed.
    /// </summary>
    public override void OnLeave()
    {
        base.OnLeave();
        unit.mAnimator.deleteAnimationEvent(new Event_Void_str_str(UnitAnimationEnd));
        unit.mAnimator.deleteAnimationEvent(new Event_Void_str_str_str(UnitAnimationColliderCallBack));
    }
}
