/*
 * Runs a simple state machine. States are registered under their GetStateId. changeState calls
 * OnLeave on the current state, records the new id and calls OnEnter with param. update forwards
 * to the current state's OnUpdate. An id with no registered state is accepted, and then no
 * callbacks run.
 */
using System.Collections.Generic;

/// <summary>
/// 状态
/// </summary>
public class State<T>
{
    public virtual void OnEnter(object obj = null)
    {
    }

    public virtual void OnUpdate()
    {
    }

    public virtual void OnFixedUpdate()
    {
    }

    public virtual void OnLateUpdate()
    {
    }

    public virtual void OnLeave()
    {
    }

    public virtual int GetStateId()
    {
        // Subclasses that keep this default all share id 0 and replace one another when
        // registered.
        return 0;
    }
}

/// <summary>
/// 状态机: 记录拥有者当前所处的状态号, 进出登记过的状态对象
/// </summary>
public class StateMatchine<T>
{
    private T mOwner;
    /// <summary>
    /// -1 marks no current state.
    /// </summary>
    private int mCurrentState = -1;
    private Dictionary<int, State<T>> mStates = new Dictionary<int, State<T>>();

    public StateMatchine(T owner)
    {
        mOwner = owner;
    }

    public void registerState(State<T> state)
    {
        // Registering a second state with the same id replaces the first.
        mStates[state.GetStateId()] = state;
    }

    public void changeState(int stateId, object param = null)
    {
        State<T> state;
        // Changing to the current id leaves that state and then enters it again.
        if (mStates.TryGetValue(mCurrentState, out state))
        {
            state.OnLeave();
        }
        mCurrentState = stateId;
        if (mStates.TryGetValue(stateId, out state))
        {
            state.OnEnter(param);
        }
    }

    public int getCurrentState()
    {
        return mCurrentState;
    }

    public void update()
    {
        State<T> state;
        if (mStates.TryGetValue(mCurrentState, out state))
        {
            state.OnUpdate();
        }
    }

    public void clear()
    {
        // Resets to -1 without calling OnLeave on the state being dropped.
        mCurrentState = -1;
    }
}
