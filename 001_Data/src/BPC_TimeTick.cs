/*
 * Global countdown that the fight process ticks every frame. While started, Update subtracts the
 * battle delta time from mLeftTime; on reaching zero it stops, clears the type and dispatches
 * Event_TimeTick_End carrying the type that was running.
 */
using DataCenter2;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;
public class BPC_TimeTick : ProcBase
{

    private float mLeftTime;
    private GameObject mRoot;
    private TextAlignment mTimeCD;

    private Text mTimeText;
    private TimeCountDownTypeEnum mType;
    private bool mIsStart;

    public BPC_TimeTick() : base(WarEvtId.invalid)
    {
    }

    public override void EnterState()
    {
        mLeftTime = 0;
        mIsStart = false;
    }

    public void ResetTime(TimeCountDownTypeEnum _type, float _time)
    {
    }

    public void StopTime()
    {
        mIsStart = false;
    }
    public void ReStartTime()
    {
        mIsStart = true;
    }
    public void Close()
    {
        // Unlike StopTime, this also hides the root object when one is set.
        mIsStart = false;
        if (mRoot != null)
        {
            mRoot.SetActive(false);
        }
    }

    void UpdateTime()
    {
    }
    public override void Update()
    {

        if (mIsStart)
        {
            mLeftTime -= TimeInfoMgrBattle.deltaTime;
            if (mLeftTime <= 0)
            {
                mLeftTime = 0;
                TimeTickEnd_evt evt = new TimeTickEnd_evt();
                // The type is copied into the event before mType is reset to None, so listeners
                // still see which countdown ended.
                evt.mTimeType = mType;
                mIsStart = false;
                mType = TimeCountDownTypeEnum.None;
                BattleSys.instance.dispatchEvent(WarEvtId.Event_TimeTick_End, evt);
            }
            UpdateTime();
        }
    }

    public override void ExitState()
    {
    }
}
