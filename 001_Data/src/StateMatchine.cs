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
        return 0;
    }
}

/// <summary>
/// 状态机: 记录拥有者当前所处的状态号(游戏状态没有登记状态对象)
/// </summary>
public class StateMatchine<T>
{
    private T mOwner;
    private int mCurrentState = -1;

    public StateMatchine(T owner)
    {
        mOwner = owner;
    }

    public void changeState(int stateId, object param = null)
    {
        mCurrentState = stateId;
    }

    public int getCurrentState()
    {
        return mCurrentState;
    }

    public void update()
    {
    }

    public void clear()
    {
        mCurrentState = -1;
    }
}
