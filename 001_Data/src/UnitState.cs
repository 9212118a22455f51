/*
 * Base for every unit state. It holds the owning unit, a timer that is reset on enter and advanced
 * on each update, an end flag and an exit reason that the machine reads and writes, and an
 * animation tag chosen at construction. Subclasses override the lifecycle hooks and call base,
 * which keeps the timing and the logging for units that TestBehavior selects.
 */
using System;
using UnityEngine;

public class UnitState : State<Unit>
{
    public float time;

    AnimStateEnum animState = AnimStateEnum.None;

    public Unit unit;

    protected bool mIsEnd = false;
    public AnimStateEnum AnimState
    {
        get { return animState; }
    }

    public bool isEnd
    {
        get { return mIsEnd; }
        set { mIsEnd = value; }
    }

    protected StateExitEnum mExit = StateExitEnum.None;

    public StateExitEnum ExitEnum
    {
        get { return mExit; }
        set { mExit = value; }
    }

    public UnitState()
    {
        // This calls a virtual method from the constructor, so a subclass override of
        // SetDefaultAnimState runs before that subclass's own constructor body.
        SetDefaultAnimState();
    }

    public virtual void SetUnit(Unit _unit)
    {
        unit = _unit;
    }


    public override void OnEnter(System.Object obj = null)
    {
        time = 0;

        // Entry and exit are logged only for units that TestBehavior.TestUnit accepts.
        if (TestBehavior.TestUnit(unit))
        {
            Debug.LogError("进入状态：" + GetType());
        }
    }

    public override void OnFixedUpdate()
    {
        return;
        
    }

    public override void OnUpdate()
    {
        // The timer adds the fixed step rather than the frame delta, so it measures update calls
        // times fixedDeltaTime.
        time = time + Time.fixedDeltaTime;
    }

    public override void OnLateUpdate()
    {
        return;
       
    }
         
    public override void OnLeave()
    {
        if (TestBehavior.TestUnit(unit))
        {
            Debug.LogError("[" + time + "]离开状态：" + GetType());
        }
    }
    public override int GetStateId()
    {
        return (int)UnitStateEnum.ActorBase;
    }

    public virtual void SetDefaultAnimState()
    {
        SetAnimState(AnimStateEnum.idle);
    }

    public void SetAnimState(AnimStateEnum animState = AnimStateEnum.None)
    {
        this.animState = animState;
    }
}
