/*
 * Tracks named cooldowns as end times in milliseconds on Environment.TickCount64. Each instance
 * adds itself to a static list when constructed and stays there until removeCDManager clears it
 * and removes it.
 */
using System;
using System.Collections.Generic;

/// <summary>
/// 按名字记下的冷却时间(毫秒)
/// </summary>
public class CoolDownManager
{
    static List<CoolDownManager> managers = new List<CoolDownManager>();
    Dictionary<string, long> endTimes = new Dictionary<string, long>();

    public CoolDownManager()
    {
        managers.Add(this);
    }

    static long now()
    {
        return Environment.TickCount64;
    }

    /// <summary>
    /// 加入冷却; append 为 true 时在剩余时间上累加
    /// </summary>
    public void addCoolDown(string key, long milliseconds, bool append)
    {
        long start = now();
        long end;
        // With append, time stacks onto a cooldown that is still running, so 3000 ms left plus
        // 2000 ends 5000 ms from now; an expired or missing key starts from now.
        if (append && endTimes.TryGetValue(key, out end) && end > start)
        {
            start = end;
        }
        // Any existing entry is overwritten, so without append a new call restarts the cooldown
        // from now.
        endTimes[key] = start + milliseconds;
    }

    /// <summary>
    /// 冷却已结束(或从未开始), 可以再次操作
    /// </summary>
    public bool isCoolDown(string key)
    {
        long end;
        return !endTimes.TryGetValue(key, out end) || end <= now();
    }

    public void removeCoolDown(string key)
    {
        endTimes.Remove(key);
    }

    public void clear()
    {
        endTimes.Clear();
    }

    public static void removeCDManager(CoolDownManager manager)
    {
        if (manager != null)
        {
            manager.clear();
            managers.Remove(manager);
        }
    }
}
