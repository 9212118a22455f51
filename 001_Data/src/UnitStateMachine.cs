/*
 * Runs the states of one unit: a cache of one-shot states keyed by enum, at most one current
 * one-shot state, and a list of named continuous states that run alongside it. ChangeState passes
 * the candidate through a chain of checks where continuous states and the current state can refuse
 * it. If it passes, the old state leaves with Break and the new one enters, reads and is read by
 * the continuous states, and a change event is dispatched. Update ticks the current state first
 * and then every continuous state, and drops each one whose isEnd is set.
 */
using System.Collections.Generic;
using UnityEngine;
using Message;

public class UnitStateMachine
{
    /// <summary>
    /// 持有pool
    /// </summary>
    Map<UnitStateEnum, UnitStateOnce> stateCache = new Map<UnitStateEnum, UnitStateOnce>();

    Unit mUnit;

    /// <summary>
    /// This is null before the first change and after any exit, until a later change succeeds.
    /// </summary>
    protected UnitStateOnce curState = null;

    protected List<UnitStateContinue> mContinueList;

    public UnitStateMachine(Unit _unit)
    {
        mUnit = _unit;
        curState = null;
        mContinueList = new List<UnitStateContinue>();
    }

    /// <summary>
    /// ActorBase and ActorSkill add no cache entry here.
    /// </summary>
    public void RegisterState(UnitStateEnum key)
    {
        var state = key;

        switch (state)
        {
            case UnitStateEnum.ActorBase: break;
            case UnitStateEnum.ActorMove: RegisterState(UnitStateEnum.ActorMove, new ActorMoveState()); break;
            case UnitStateEnum.ActorMoveToActor: RegisterState(UnitStateEnum.ActorMoveToActor, new ActorMoveToActorState()); break; 
            case UnitStateEnum.ActorAttack: RegisterState(UnitStateEnum.ActorAttack, new ActorAttackState()); break;
            case UnitStateEnum.ActorDead: RegisterState(UnitStateEnum.ActorDead, new ActorDeadState()); break;
            case UnitStateEnum.ActorIdle: RegisterState(UnitStateEnum.ActorIdle, new ActorIdleState()); break;
            case UnitStateEnum.ActorSkill: break;
            case UnitStateEnum.ActorBeHit: RegisterState(UnitStateEnum.ActorBeHit, new ActorHurtState()); break;
            case UnitStateEnum.ActorFaceToActor: RegisterState(UnitStateEnum.ActorFaceToActor, new ActorFaceToActorState()); break;
		}
    }

    /// <summary>
    /// The machine keeps one instance per key and reuses it on every entry. Each OnEnter must
    /// therefore reset its own fields, apart from what the base already resets: time and isEnd.
    /// </summary>
    public void RegisterState(UnitStateEnum key, UnitStateOnce state)
    {
        stateCache.add(key, state);
    }

    public void RemoveState(UnitStateEnum key)
    {
        stateCache.remove(key);
    }

    /// <summary>
    /// This marks the current state as ended but calls OnLeave neither on it nor on the continuous
    /// states before clearing them along with the cache.
    /// </summary>
    public void Destory()
    {
        if (curState != null)
        {
            curState.isEnd = true;
        }
        curState = null;

        if(mContinueList != null)
            mContinueList.Clear();

        if(stateCache != null)
            stateCache.clear();
    }

    public UnitStateEnum curStateEnum
    {
        get
        {
            // This relies on each subclass's GetStateId returning a UnitStateEnum value; the base
            // class returns ActorBase.
            return (curState == null ? UnitStateEnum.invalid : (UnitStateEnum)curState.GetStateId());
        }
    }


    public UnitStateContinue GetStateContinue(string _name)
    {
        for (int i = 0; i < mContinueList.Count; ++i)
        {
            if (_name == mContinueList[i].name)
            {
                return mContinueList[i];
            }
        }
        return null;
    }

    /// <summary>
    /// A name that is already listed is merged into the existing entry and the new object is thrown
    /// away. Otherwise the state is accepted only if there is a current state and it approves. The
    /// order of steps matters: SetUnit comes before GetExeStateContinue, which makes every listed
    /// state, the newcomer included, read the current state before the newcomer's OnEnter.
    /// </summary>
    public void AddContinueState(UnitStateContinue _state)
    {
        //遍历所有头状态（可合并的状态头
        if (!CheckCombineContinueState(_state))
        {
            return;
        }
        if (curState == null)
        {
            return;
        }
        if (!curState.CheckConvertContinue_FSM(_state))
        {
            return;
        }
        mContinueList.Add(_state);
        _state.SetUnit(mUnit);
        GetExeStateContinue(curState);
        _state.OnEnter();
    }

    private bool CheckCombineContinueState(UnitStateContinue _new)
    {
        for (int i = 0; i < mContinueList.Count; ++i)
        {
            if (mContinueList[i].name == _new.name)
            {
                mContinueList[i].Combine(_new);
                return false;
            }
        }
        return true;
    }

    public void ChangeStateToIdle() { ChangeState(UnitStateEnum.ActorIdle); }

    public void ChangeStateToInjure() { ChangeState(UnitStateEnum.ActorBeHit); }

    public void ChangeStateToMove() { ChangeState(UnitStateEnum.ActorMove); }

    public void ChangeStateToMoveActor() { ChangeState(UnitStateEnum.ActorMoveToActor); }

    public void ChangeStateToAttack() { ChangeState(UnitStateEnum.ActorAttack); }

    /// <summary>
    /// Behavior is switched off before the change is attempted, so it stays off even if a check
    /// refuses the dead state.
    /// </summary>
    public void ChangeStateToDead() {
        mUnit.DisableBehavior();
        ChangeState(UnitStateEnum.ActorDead); }

    public void ChangeStateToFaceActor() { ChangeState(UnitStateEnum.ActorFaceToActor); }

    public UnitStateOnce GetState(UnitStateEnum key)
    {
        return stateCache.get(key);
    }

    public virtual void ChangeState(UnitStateEnum key)
    {
        UnitStateOnce curstate = stateCache.get(key);
        ChangeState(curstate);
    }

    /// <summary>
    /// The checks run in the order combine, continuous, current, weight, and the first refusal
    /// returns false with the current state left unchanged. As written, CheckConvertCombine returns
    /// false and CheckConvertWeight returns true, so only continuous states and the current state
    /// can refuse.
    /// </summary>
    public bool ChangeState(UnitStateOnce _data)
    {
        if (CheckConvertCombine(_data)) //是否合法的state操作
        {
            return false;
        }
        if (!CheckConvertContinue(_data))//是否合法的持续state操作
        {
            return false;
        }
        if (!CheckConvertExecute(_data)) //是否合法的执行state操作
        {
            return false;
        }
        if (!CheckConvertWeight(_data))//层次权重
        {
            return false;
        }
        // Leaving the dead state is logged as an error but not prevented.
        if (curState != null && curState.GetStateId() == (int)UnitStateEnum.ActorDead)
        {
            Debug.LogError(curState.unit.Root.name + " changeto undead");
        }
        // exitState runs OnLeave on the old state and sets curState to null before the new state
        // is assigned.
        exitState(StateExitEnum.Break);
       
        curState = _data;
        StateExecuteEnter();
        return true;
    }

    /// <summary>
    /// 立刻打断当前帧执行的状态
    /// 可以改变动画State
    /// 不重置计时器
    /// </summary>
    public void BreakNowState()
    {
        // curState is left null with exit reason Force, and nothing is entered until the next
        // successful ChangeState.
        exitState(StateExitEnum.Force);
    }

    /// <summary>
    /// This returns true for any arguments.
    /// </summary>
    public bool TestStateCanPass(UnitStateEnum _state, bool canCombine)
    {

        return true;
    }

    /// <summary>
    /// ExitEnum and isEnd are set before OnLeave so the leaving state can tell why it ended. With
    /// no current state this does nothing.
    /// </summary>
    void exitState(StateExitEnum _type)
    {
        if (curState != null)
        {
            curState.ExitEnum = _type;
            curState.isEnd = true;


            curState.OnLeave();

            curState = null;
        }
    }

    void StateExecuteEnter()
    {
        if (curState != null)
        {
            // Cached instances may still carry isEnd from their last run, so the flag is cleared
            // on each entry. SetUnit has to come before the calls below because they read unit.
            curState.isEnd = false;

            curState.SetUnit(mUnit);
            GetExeStateContinue(curState);
            curState.OnEnter();
        }


        // The event is dispatched even when curState is null.
        Unit_evt evt = new Unit_evt();
        evt.fromUnit = mUnit;
        mUnit.dispatchEvent(WarEvtId.Unit_ExecuteState_Change, evt);

    }
    bool CheckConvertCombine(UnitStateOnce _data)
    {
        return false;
    }

    bool CheckConvertContinue(UnitStateOnce _data)
    {
        if (mContinueList == null)
        {
            return true;
        }
        for (int i = 0; i < mContinueList.Count; ++i)
        {
            bool _canconvert = mContinueList[i].CheckConvert(_data);
            if (!_canconvert)
            {
                return false;
            }
        }
        return true;
    }

    bool CheckConvertExecute(UnitStateOnce _data)
    {
        if (curState == null)
        {
            return true;
        }

        if (!curState.CheckConvert_FSM(_data))
        {
            return false;
        }

        return true;
    }

    bool CheckConvertWeight(UnitStateOnce _data)
    {

        return true;
    }

    /// <summary>
    /// Nothing ticks while the unit is inactive. The current state ends by setting isEnd during its
    /// OnUpdate and then leaves with reason Self.
    /// </summary>
    public void Update()
    {
        if (!mUnit.isAvtive)
        {
            return;
        }
        if (curState != null)
        {
            curState.OnUpdate();
            // OnUpdate may itself change or break the state, which is why curState is checked for
            // null a second time.
            if (curState != null && curState.isEnd)
            {
                exitState(StateExitEnum.Self);
            }
        }
        for (int i = 0; i < mContinueList.Count; ++i)
        {
            UnitStateContinue _state = mContinueList[i];
            _state.OnUpdate();
            if (_state.isEnd)
            {
                _state.OnLeave();
                // Stepping i back after RemoveAt makes sure the entry that shifts into slot i
                // still gets visited. For example, with three entries where index 1 ends, the old
                // index 2 is handled next as index 1.
                mContinueList.RemoveAt(i);
                i--;
            }
        }
	}

    /// <summary>
    /// UnitStateOnce.OnEnter calls this so the entering state can handle each continuous state in
    /// list order.
    /// </summary>
    public void ExeContinueState(UnitStateOnce _exe)
    {
        if (mContinueList == null)
        {
            Debug.LogError("here is wrong");
            return;
        }
        for (int i = 0; i < mContinueList.Count; ++i)
        {
            _exe.HandleContinueState_FSM(mContinueList[i]);
        }
    }
    /// <summary>
    /// This lets _sus read every listed continuous state, itself included if it is in the list. The
    /// count is read once before the loop.
    /// </summary>
    public void GetContinueStateFExecute(UnitStateContinue _sus)
    {
        int _c = mContinueList.Count;
        for (int i = 0; i < _c; ++i)
        {
            _sus.GetContinueExeState(mContinueList[i]);
        }
    }

    public void GetExeStateContinue(UnitStateOnce _exe)
    {
        if (mContinueList == null)
        {
            return;
        }
        for (int i = 0; i < mContinueList.Count; ++i)
        {
            mContinueList[i].GetExeState(_exe);
        }
    }

    /// <summary>
    /// This returns the live list, so any change a caller makes alters the machine's set.
    /// </summary>
    public List<UnitStateContinue> GetAllContinueState()
    {
        return mContinueList;
    }
}
