/*
 * Runs a battle as an ordered queue of steps, each tagged with a ProcessState, plus global steps
 * that are updated every frame. Start enters all globals, then HandleBPControl makes the head of
 * the queue the current step and enters it. Update advances the current step and, once it reports
 * isEnd, exits it and enters the next. A break step can be pushed on top: while it exists, the
 * current step is hung up and not updated.
 */
using System.Collections.Generic;
using UnityEngine;

public class BatProcessBase
{
    protected ProcessState mNowState;

    /// <summary>
    /// Pending steps in run order; index 0 is entered next, and entries are removed as they start
    /// or are skipped.
    /// </summary>
    protected List<ProcBase> mStackBPList;

    protected List<ProcBase> mGlobalBPList;

    protected ProcBase mExeBP;
    protected ProcBase mBreakBP;


    public bool LogicSingle;

    public BatProcessBase()
    {
        mStackBPList = new List<ProcBase>();
        mGlobalBPList = new List<ProcBase>();

        mNowState = ProcessState.None;
    }


    public ProcessState state
    {
        get { return mNowState; }
    }

    public void AddBat_ProcessBase(ProcessState _state, ProcBase _base)
    {
        _base.mProcessState = _state;
        mStackBPList.Add(_base);
    }

    public virtual void AddGlobalBattleProcessBase(ProcBase _base)
    {
        mGlobalBPList.Add(_base);
    }
    /// <summary>
    /// Rejects a second break while one is active. A current step is expected, since mExeBP is hung
    /// up without a null check.
    /// </summary>
    public void AddBreakBattleProcess(ProcessState _state, ProcBase _base)
    {
        if (mBreakBP != null)
        {

            Debug.LogError("the mBackBP is Not Null,Can,t Change!");
            return;
        }

        _base.mProcessState = _state;
        mBreakBP = _base;
        mBreakBP.EnterState();
        mExeBP.HangUp();
    }

    public bool ExecuteStateCanInput()
    {
        return true;
    }
    ///这个一定是 _state,大于当期的state，
    public void TurnToProcess(ProcessState _state)
    {
        // Example: with queue [Enter, Battle, End] and _state Battle, Enter is removed and Battle,
        // now at index 0, is entered. If no step has _state, the whole queue is emptied and
        // nothing runs.
        if (mExeBP != null)
        {
            mExeBP.swithToEnd();
            mExeBP.ExitState();
            mExeBP = null;
        }

        ProcBase pb = null;
        for (int i = 0; i < mStackBPList.Count; i++)
        {
            pb = mStackBPList[i];
            if (pb.mProcessState == _state)
            {

                HandleBPControl();

                break;
            }
            else
            {
                mStackBPList.RemoveAt(i);
                i--;
            }
        }

    }





    public virtual void Start()
    {
        for (int i = 0; i < mGlobalBPList.Count; i++)
        {
            mGlobalBPList[i].EnterState();
        }

        HandleBPControl();
    }

    public virtual void Init(BattleTypeEnum _battleType)
    {
    }
    public void Update()
    {
        if (mBreakBP != null)
        {
            mBreakBP.Update();
            if (mBreakBP.isEnd)
            {
                mBreakBP.swithToEnd();
                mBreakBP.ExitState();
                mBreakBP = null;
                // Resumes the step that the break hung up.
                if (mExeBP != null)
                {
                    mExeBP.HangDown();
                }

            }
        }
        else if (mExeBP != null)
        {
            mExeBP.Update();
            if (mExeBP.isEnd)
            {
                mExeBP.swithToEnd();
                mExeBP.ExitState();
                mExeBP = null;
                HandleBPControl();
            }

        }
        for (int i = 0; i < mGlobalBPList.Count; i++)
        {
            mGlobalBPList[i].Update();
        }
    }

    void HandleBPControl()
    {

        if (mStackBPList.Count > 0)
        {
            mExeBP = mStackBPList[0];
            mStackBPList.RemoveAt(0);
            mNowState = mExeBP.mProcessState;
            mExeBP.EnterState();

        }
    }

    /// <summary>
    /// Drops all steps without calling ExitState on any of them.
    /// </summary>
    public virtual void Destory()
    {

        mStackBPList.Clear();
        mGlobalBPList.Clear();
        mExeBP = null;
        mBreakBP = null;
    }
}
