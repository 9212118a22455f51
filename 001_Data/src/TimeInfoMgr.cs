/*
 * Runs frame-driven callback timers. The first timer added creates a persistent GameObject whose
 * Ticker component calls update with each frame's delta time. Timers live in one list, and
 * StopTimer removes them by the id that add returned. Each pass counts leftTime down and, when it
 * reaches zero or below, reloads it by the interval, spends one repeat and invokes the callback.
 * Now gives the server-corrected clock from TimeUtils as UTC.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Events;

/// <summary>
/// 定时器管理: 按间隔回调, 可重复指定次数(-1 为一直重复)
/// </summary>
public class TimeInfoMgr : SingletonBase<TimeInfoMgr>
{
    private class TimerData
    {
        public long id;
        public float interval;
        public float leftTime;
        public int count;
        public UnityAction action;
        public string name;
    }

    /// <summary>
    /// 每帧驱动定时器
    /// </summary>
    private class Ticker : MonoBehaviour
    {
        void Update()
        {
            TimeInfoMgr.Singleton.update(Time.deltaTime);
        }
    }

    private List<TimerData> mTimers = new List<TimerData>();
    /// <summary>
    /// Ids start at 1 and only grow, so 0 is never a timer id.
    /// </summary>
    private long mNextId = 1;
    private GameObject mTickerObj;

    /// <summary>
    /// 当前服务器时间
    /// </summary>
    public DateTime Now
    {
        get { return DateTimeOffset.FromUnixTimeMilliseconds(TimeUtils.currentMilliseconds()).UtcDateTime; }
    }

    /// <summary>
    /// interval 秒后回调, 共 count 次(-1 一直重复, 默认: 直到 StopTimer)
    /// </summary>
    public long AddTimer(float interval, UnityAction action, int count = -1, string name = "")
    {
        return add(interval, interval, action, count, name);
    }

    /// <summary>
    /// 立即回调一次, 之后每 interval 秒回调, 共 count 次(-1 一直重复)
    /// </summary>
    public long AddTimer_LoopNoStartWait(float interval, UnityAction action, int count = -1)
    {
        return add(interval, 0f, action, count, string.Empty);
    }

    public void StopTimer(long id)
    {
        mTimers.RemoveAll(t => t.id == id);
    }

    private long add(float interval, float firstWait, UnityAction action, int count, string name)
    {
        ensureTicker();
        TimerData data = new TimerData();
        data.id = mNextId++;
        data.interval = interval;
        data.leftTime = firstWait;
        data.count = count;
        data.action = action;
        data.name = name;
        mTimers.Add(data);
        return data.id;
    }

    private void ensureTicker()
    {
        if (mTickerObj == null)
        {
            mTickerObj = new GameObject("TimeInfoMgr");
            UnityEngine.Object.DontDestroyOnLoad(mTickerObj);
            mTickerObj.AddComponent<Ticker>();
        }
    }

    private void update(float deltaTime)
    {
        // Iterates a copy so callbacks can add or stop timers, and the Contains check skips timers
        // stopped earlier in the same pass.
        foreach (TimerData data in mTimers.ToArray())
        {
            if (!mTimers.Contains(data))
            {
                continue;
            }
            data.leftTime -= deltaTime;
            if (data.leftTime > 0)
            {
                continue;
            }
            // Adding the interval keeps the overshoot: with interval 1 and leftTime -0.2, leftTime
            // becomes 0.8. A timer fires at most once per frame.
            data.leftTime += data.interval;
            // Any negative count repeats forever. Count 3 fires three times, and count 0 fires
            // once, like 1. The timer is removed before its callback runs.
            if (data.count >= 0)
            {
                data.count--;
                if (data.count <= 0)
                {
                    mTimers.Remove(data);
                }
            }
            if (data.action != null)
            {
                data.action();
            }
        }
    }
}
