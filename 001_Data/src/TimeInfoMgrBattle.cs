/*
 * Provides a global battle clock with pause and scale factors, plus a list of delayed and
 * repeating callbacks. Update must run once per frame after initTime. It measures the raw frame
 * gap used by deltaTime_1..3, then ticks every timer by the scaled, pause-aware deltaTime. Timers
 * fire through their UnityAction and can be restricted to the window named by UIMgr's CurWinName.
 * Pausing freezes the timers and zeroes deltaTime and fiexeddeltaTime, but not deltaTime_1..3.
 */
using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// A timer holds its remaining time, the fire count left and the reload interval for repeats. A
/// non-empty scene_name limits firing to that UI window.
/// </summary>
public class TimeCountStruct
{
    public long id;
    public float leftTime;
    public int count;       //执行次数
    public float spanTime;  //时间差
    public UnityEngine.Events.UnityAction mAction;
    public string scene_name;
}

public class TimeInfoMgrBattle
{
    public static TimeInfoMgrBattle instance = new TimeInfoMgrBattle();
    /// <summary>
    /// This is the Time.time gap between the last two Update calls. initTime seeds it with 0.1.
    /// </summary>
    private float mOrgDelatTime;    //原始时间
    private float mLastTime;
    private float mTimeScale = 1.0f;
    private float mTimeScale1 = 1.0f;
    private float mTimeScale2 = 1.0f;
    private float mTimeScale3 = 1.0f;
    /// <summary>
    /// This is 0 while paused and 1 otherwise. It is multiplied into deltaTime and fiexeddeltaTime.
    /// </summary>
    private float mPauseScale = 1.0f;
    private List<TimeCountStruct> mTimeList;
    private long ID;

    public TimeInfoMgrBattle()
    {
        ID = 0;
        mTimeList = new List<TimeCountStruct>();
        misPause = false;
    }

    /// <summary>
    /// A one-shot timer: the count is 1, so it is removed after its first due tick. IDs increase
    /// from 0 on every scheduling call.
    /// </summary>
    public long ExeDelayFun(float delay, UnityEngine.Events.UnityAction action, string scenename = "")
    {
        long cur_Id = ID++;
        TimeCountStruct mNeeStruct = new TimeCountStruct();
        mNeeStruct.id = cur_Id;
        mNeeStruct.count = 1;
        mNeeStruct.leftTime = delay;
        mNeeStruct.mAction = action;
        mNeeStruct.spanTime = 0;
        mNeeStruct.scene_name = scenename;
        mTimeList.Add(mNeeStruct);
        return cur_Id;
    }


    /// <summary>
    /// The action first fires after delay, then every timespan. A count of int.MaxValue keeps it
    /// repeating for practical purposes, and a timespan of 0 makes it fire on every Update.
    /// </summary>
    public long ExeUpdateFun(float delay, float timespan, UnityEngine.Events.UnityAction action, string sceneName = "")
    {
        long cur_Id = ID++;
        TimeCountStruct mNeeStruct = new TimeCountStruct();
        mNeeStruct.id = cur_Id;
        mNeeStruct.count = int.MaxValue;
        mNeeStruct.leftTime = delay;
        mNeeStruct.spanTime = timespan;
        mNeeStruct.mAction = action;
        mNeeStruct.scene_name = sceneName;
        mTimeList.Add(mNeeStruct);
        return cur_Id;
    }

    public void initTime()
    {
        mOrgDelatTime = 0.1f;
        // Without this call, the first Update measures its gap from Time.time 0.
        mLastTime = Time.time;
    }

    public void Update()
    {
        float cur_time = Time.time;
        mOrgDelatTime = cur_time - mLastTime;
        mLastTime = cur_time;

        Update_Time();
    }

    void Update_Time()
    {
        if (misPause)
        {
            return;
        }

        //循环遍历acition
        for (int ii = 0; ii < mTimeList.Count; ii++)
        {
            TimeCountStruct mStruct = mTimeList[ii];
            // Timers tick by the scaled deltaTime, not by the raw frame gap in mOrgDelatTime.
            mStruct.leftTime -= deltaTime;
            if (mStruct.leftTime <= 0)
            {
                //防止回调抛出问题
                if (Application.platform == RuntimePlatform.WindowsEditor)
                {
                    // 在编辑器模式下不捕获异常。
                    if (mStruct.scene_name != string.Empty)
                    {
                        // When the window does not match, the action is skipped but the timer
                        // still counts as fired. A one-shot timer is then dropped unrun.
                        if (mStruct.scene_name == SingletonTemplate<UIMgr>.Singleton.CurWinName)
                        {
                            mStruct.mAction.Invoke();
                        }
                    }
                    else
                    {
                        mStruct.mAction.Invoke();
                    }
                }
                else
                {
                    // Outside the Windows editor, an exception is logged and the loop goes on. In
                    // the editor, it propagates and stops the remaining timers for that frame.
                    try
                    {
                        if (mStruct.scene_name != string.Empty)
                        {
                            if (mStruct.scene_name == SingletonTemplate<UIMgr>.Singleton.CurWinName)
                            {
                                mStruct.mAction.Invoke();
                            }
                        }
                        else
                        {
                            mStruct.mAction.Invoke();
                        }
                    }
                    catch (System.Exception ex)
                    {
                        Debug.LogError("TimeMgr Error!" + ex);
                    }
                }
                // The timer reloads from spanTime. For a one-shot this is 0, and the timer is
                // removed just below.
                mStruct.leftTime = mStruct.spanTime;
                mStruct.count--;
                if (mStruct.count <= 0)
                {
                    mTimeList.RemoveAt(ii);
                    // Stepping back keeps the element that shifted into this slot from being
                    // skipped. Timers added by a callback are also reached in this pass, since
                    // Count is read on every loop.
                    ii--;
                }
            }
        }
    }

    private bool misPause;
    public void SetPause(bool _pause)
    {

        misPause = _pause;
        if (_pause)
        {
            mPauseScale = 0.0f;
        }
        else
        {
            mPauseScale = 1.0f;
        }
    }

    public static float fiexeddeltaTime
    {
        get
        {
            return Time.fixedDeltaTime * instance.mPauseScale;
        }
    }

    public static float deltaTimeScale
    {
        set
        {
            instance.mTimeScale = value;
        }
    }
    public static float deltaTime
    {
        get
        {
            // Example: Time.deltaTime 0.02 with scale 2 gives 0.04; while paused it gives 0.
            return Time.deltaTime * instance.mTimeScale * instance.mPauseScale;
        }
    }
    public static float deltaTimeScale_1
    {
        set
        {
            instance.mTimeScale1 = value;
        }
    }
    public static float deltaTime_1
    {
        get
        {
            // These three ignore pause and use the measured Update gap, so they need Update to run
            // every frame.
            return instance.mOrgDelatTime * instance.mTimeScale1;
        }
    }

    public static float deltaTimeScale_2
    {
        set
        {
            instance.mTimeScale2 = value;
        }
    }
    public static float deltaTime_2
    {
        get
        {
            return instance.mOrgDelatTime * instance.mTimeScale2;
        }
    }
    public static float deltaTimeScale_3
    {
        set
        {
            instance.mTimeScale3 = value;
        }
    }
    public static float deltaTime_3
    {
        get
        {
            return instance.mOrgDelatTime * instance.mTimeScale3;
        }
    }
}
