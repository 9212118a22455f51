/// <summary>
/// 战斗流程的一个阶段: 进入, 每帧更新, 结束后退出.
/// 带事件号的阶段在收到该事件(如引导发出的)时调用 isEndNotice.
/// </summary>
public class ProcBase
{
    public ProcessState mProcessState;

    protected WarEvtId mEvtId;

    private bool mIsEnd;
    private bool mIsHangUp;

    public ProcBase(WarEvtId id)
    {
        mEvtId = id;
    }

    public bool isEnd
    {
        get { return mIsEnd; }
    }

    public virtual void EnterState()
    {
        mIsEnd = false;
        // invalid means the stage waits on no event and subscribes to nothing.
        if (mEvtId != WarEvtId.invalid)
        {
            // This listener is removed only in swithToEnd.
            GlobalED.addListener(mEvtId, isEndNotice);
        }
    }

    public virtual void ExitState()
    {
    }

    public virtual void Update()
    {
    }

    /// <summary>
    /// 被插入的流程打断
    /// </summary>
    public virtual void HangUp()
    {
        mIsHangUp = true;
    }

    public virtual void HangDown()
    {
        mIsHangUp = false;
    }

    /// <summary>
    /// Controls are usable unless an inserted process has hung this stage up.
    /// </summary>
    public virtual bool CanUseControl()
    {
        return !mIsHangUp;
    }

    /// <summary>
    /// 标记本阶段结束, 并不再收本阶段的事件
    /// </summary>
    public void swithToEnd()
    {
        mIsEnd = true;
        if (mEvtId != WarEvtId.invalid)
        {
            GlobalED.removeListener(mEvtId, isEndNotice);
        }
    }

    /// <summary>
    /// Empty by default; subclasses override it to react when mEvtId fires.
    /// </summary>
    protected virtual void isEndNotice(object _parameter)
    {
    }
}
