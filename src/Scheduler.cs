using System;
using System.Collections.Generic;
using System.Linq;

/// <summary>
/// One group of schedule works, each keyed by a uid of the group.
/// </summary>
public class Scheduler
{
    private Dictionary<int, ScheduleWork> m_works = new Dictionary<int, ScheduleWork>();

    public Dictionary<int, ScheduleWork>.Enumerator GetScheduleEnumerator()
    {
        return m_works.GetEnumerator();
    }

    public int GetScheduleWorkCount()
    {
        return m_works.Count;
    }

    /// <summary>
    /// A copy of the works, for callers whose callbacks may add or remove works.
    /// </summary>
    public List<ScheduleWork> getScheduleWorks()
    {
        return m_works.Values.ToList();
    }

    /// <summary>
    /// A work already under the uid is replaced.
    /// </summary>
    public void addScheduleWork(int uid, ScheduleWork work)
    {
        m_works[uid] = work;
    }

    public ScheduleWork getScheduleWork(int uid)
    {
        ScheduleWork work;
        m_works.TryGetValue(uid, out work);
        return work;
    }

    public void removeScheduleWork(int uid)
    {
        m_works.Remove(uid);
    }

    /// <summary>
    /// Syncs every work to time, then removes the works that have ended.
    /// </summary>
    public void update(DateTime time)
    {
        foreach (var work in getScheduleWorks())
        {
            work.SyncWork(time);
            work.SyncTime(time);
        }

        foreach (var item in m_works.Where(x => x.Value.IsEnd).ToList())
        {
            m_works.Remove(item.Key);
        }
    }
}
