using System;
using System.Collections.Generic;
using System.Linq;
using NLib;

/// <summary>
/// Timed works in groups, synced each frame against the wall clock. A group is named by an int or by
/// any of the scheduler enums (DataHelper.eSchedulerType, eSchedulerType, eScheduler, eScheduleWorkGroup,
/// eScheduleWorkType, eWork): they share one key space, so a work made under one name is found under
/// another with the same number.
/// </summary>
public class GameSchedulerManager : MonoSingleton<GameSchedulerManager>
{
    public enum eWork
    {
        AquariumFish = (int)DataHelper.eSchedulerType.FishCollectFinalSchedule,
    }

    private Dictionary<int, Scheduler> m_schedulers = new Dictionary<int, Scheduler>();

    private void Update()
    {
        var now = DateTime.Now;
        foreach (var scheduler in m_schedulers.Values.ToList())
        {
            scheduler.update(now);
        }
    }

    /// <summary>
    /// The group's scheduler, made empty on first use.
    /// </summary>
    public Scheduler GetScheduler(IConvertible group)
    {
        var key = group.ToInt32(null);
        Scheduler scheduler;
        if (false == m_schedulers.TryGetValue(key, out scheduler))
        {
            scheduler = new Scheduler();
            m_schedulers.Add(key, scheduler);
        }
        return scheduler;
    }

    /// <summary>
    /// Adds a work under uid in the group, replacing the one there. The callback gets the number of
    /// intervals reached at each sync.
    /// </summary>
    public void CreateScheduler(IConvertible group, int uid, DateTime startTime, TimeSpan interval, Action<int> callback, bool isRepeat = false)
    {
        GetScheduler(group).addScheduleWork(uid, new ScheduleWork(startTime, interval, callback, isRepeat));
    }

    public ScheduleWork GetScheduleWork(IConvertible group, int uid)
    {
        return GetScheduler(group).getScheduleWork(uid);
    }

    public int GetScheduleWorkCount(IConvertible group)
    {
        return GetScheduler(group).GetScheduleWorkCount();
    }

    public void RemoveScheduleWork(IConvertible group, int uid)
    {
        GetScheduler(group).removeScheduleWork(uid);
    }

    /// <summary>
    /// Calls back the intervals the work reached by time (now if none is given).
    /// </summary>
    public void SyncScheduleWork(IConvertible group, int uid, DateTime? time = null)
    {
        var work = GetScheduleWork(group, uid);
        if (null != work)
        {
            work.SyncWork(time ?? DateTime.Now);
        }
    }

    /// <summary>
    /// Moves the work's time to now, passing over the intervals not yet called back.
    /// </summary>
    public void SyncScheduleTime(IConvertible group, int uid)
    {
        var work = GetScheduleWork(group, uid);
        if (null != work)
        {
            work.SyncTime(DateTime.Now);
        }
    }

    public void SyncSchedulerWorks(IConvertible group)
    {
        var now = DateTime.Now;
        foreach (var work in GetScheduler(group).getScheduleWorks())
        {
            work.SyncWork(now);
        }
    }

    public void SyncSchedulerTimes(IConvertible group, DateTime? time = null)
    {
        var syncTime = time ?? DateTime.Now;
        foreach (var work in GetScheduler(group).getScheduleWorks())
        {
            work.SyncTime(syncTime);
        }
    }

    /// <summary>
    /// Saves the shop's free gold cooldown, so it keeps counting across a restart.
    /// </summary>
    public void saveShopScheduler()
    {
        NonMonoSingleton<User>.instance.userShopFreeGold.saveData();
    }
}
