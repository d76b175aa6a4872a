using System;

/// <summary>
/// One timed work: from StartTime it reaches once every interval. Each sync calls back with how many
/// intervals were reached since the last; a work that does not repeat reaches once and ends.
/// </summary>
public class ScheduleWork
{
    private TimeSpan m_interval;
    private Action<int> m_callback;
    private bool m_isRepeat;
    // Intervals of a repeating work already handled, called back (SyncWork) or passed over (SyncTime).
    private int m_timeIndex;
    // The time the work was last synced to; the elapsed and remaining times are read from it.
    private DateTime m_curTime;

    public ScheduleWork(DateTime startTime, TimeSpan interval, Action<int> callback, bool isRepeat)
    {
        StartTime = startTime;
        m_curTime = startTime;
        m_interval = interval;
        m_callback = callback;
        m_isRepeat = isRepeat;
    }

    public DateTime StartTime { get; private set; }

    /// <summary>
    /// An ended work calls back no more; its scheduler removes it on its next update.
    /// </summary>
    public bool IsEnd { get; set; }

    /// <summary>
    /// The time of the next reach; for a work that does not repeat, its end.
    /// </summary>
    public DateTime ReachTime
    {
        get { return StartTime + TimeSpan.FromTicks(m_interval.Ticks * (m_timeIndex + 1)); }
    }

    public TimeSpan ElapsedTime
    {
        get { return m_curTime - StartTime; }
    }

    public TimeSpan RemainingTime
    {
        get { return m_curTime < ReachTime ? ReachTime - m_curTime : TimeSpan.Zero; }
    }

    /// <summary>
    /// Progress toward the next reach, 0 to 1.
    /// </summary>
    public float Evaluate
    {
        get
        {
            if (0 >= m_interval.Ticks)
            {
                return 1.0f;
            }
            var progress = (float)((m_curTime - (ReachTime - m_interval)).Ticks / (double)m_interval.Ticks);
            return Math.Clamp(progress, 0.0f, 1.0f);
        }
    }

    /// <summary>
    /// How many intervals would be reached by time, nothing changed.
    /// </summary>
    public int CalcSyncWork(DateTime time)
    {
        if (IsEnd || time < ReachTime)
        {
            return 0;
        }
        if (false == m_isRepeat)
        {
            return 1;
        }
        return (int)((time - StartTime).Ticks / m_interval.Ticks) - m_timeIndex;
    }

    /// <summary>
    /// Calls back with the intervals reached by time; a work that does not repeat ends here.
    /// </summary>
    public void SyncWork(DateTime time)
    {
        var count = CalcSyncWork(time);
        if (0 < count)
        {
            if (m_isRepeat)
            {
                m_timeIndex += count;
            }
            else
            {
                IsEnd = true;
            }
            m_callback(count);
        }
    }

    /// <summary>
    /// Moves the work's time to time; a repeating work passes over the intervals before it without
    /// calling back, so time spent elsewhere earns nothing.
    /// </summary>
    public void SyncTime(DateTime time)
    {
        m_curTime = time;
        if (m_isRepeat && time >= ReachTime)
        {
            m_timeIndex = (int)((time - StartTime).Ticks / m_interval.Ticks);
        }
    }

    /// <summary>
    /// Starts the work over from now.
    /// </summary>
    public void Reset()
    {
        StartTime = DateTime.Now;
        m_curTime = StartTime;
        m_timeIndex = 0;
        IsEnd = false;
    }
}
