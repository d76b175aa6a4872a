using System;
using System.Collections.Generic;
using NLib;

/// <summary>
/// Boss summons. Each summon row's conditions count catches of their fish; a row with every
/// condition met can be summoned, which spends its counts and runs the summon timer (the
/// scheduler's Summon work, keyed by the row id) until the boss is caught or the time is up.
/// </summary>
public class UserSummon : UserBase
{
    private Dictionary<int, List<int>> m_conditionCounts = new Dictionary<int, List<int>>();
    /// <summary>
    /// Summon fish whose conditions were just met, waiting to be announced.
    /// </summary>
    private Queue<int> m_completeFishIds = new Queue<int>();
    private int m_curSummonedId;

    public int curSummonedId => m_curSummonedId;
    public bool isCurSummoned => 0 < m_curSummonedId;

    public override void initialize()
    {
        base.initialize();

        NonMonoSingleton<GameTableManager>.instance.getTable<SummonTable>(eTable.Summon).forEach<SummonRow>((id, row) =>
        {
            List<int> counts = new List<int>();
            var conditions = row.getConditionEnumerator();
            while (conditions.MoveNext())
            {
                counts.Add(0);
            }

            m_conditionCounts.Add(id, counts);
        });
    }

    private SummonRow getRow(int tableId)
    {
        return NonMonoSingleton<GameTableManager>.instance.getRow<SummonRow>(eTable.Summon, tableId);
    }

    public void getConditionCount(int tableId, out int curCount, out int totCount)
    {
        curCount = 0;
        totCount = 0;

        List<int> counts = m_conditionCounts[tableId];
        var conditions = getRow(tableId).getConditionEnumerator();
        for (int i = 0; conditions.MoveNext(); ++i)
        {
            totCount += conditions.Current.count;
            curCount += counts[i];
        }
    }

    private bool isConditionDone(int tableId)
    {
        getConditionCount(tableId, out int curCount, out int totCount);
        return totCount <= curCount;
    }

    /// <summary>
    /// A caught fish counts toward every condition that names it, up to the condition's count; a
    /// row completed by this catch queues its summon fish for the announcement.
    /// </summary>
    public void addFish(int fishId)
    {
        bool isChanged = false;
        foreach (var pair in m_conditionCounts)
        {
            SummonRow row = getRow(pair.Key);
            bool isCounted = false;
            var conditions = row.getConditionEnumerator();
            for (int i = 0; conditions.MoveNext(); ++i)
            {
                if (conditions.Current.fishId == fishId && pair.Value[i] < conditions.Current.count)
                {
                    ++pair.Value[i];
                    isCounted = true;
                }
            }

            if (isCounted)
            {
                isChanged = true;
                if (isConditionDone(pair.Key))
                {
                    m_completeFishIds.Enqueue(row.summonFishId);
                }
            }
        }

        if (isChanged)
        {
            saveData();

            MonoSingleton<GameMsgManager>.instance.addMsg(new MsgUIRefreshSummonMini());
        }
    }

    /// <summary>
    /// The next summon fish to announce, or 0 when none is waiting.
    /// </summary>
    public int dequeueCompleteFish()
    {
        return 0 < m_completeFishIds.Count ? m_completeFishIds.Dequeue() : 0;
    }

    /// <summary>
    /// True when no summon runs and a row of the current map has every condition met.
    /// </summary>
    public bool canSummon()
    {
        if (isCurSummoned)
        {
            return false;
        }

        foreach (var pair in m_conditionCounts)
        {
            if (getRow(pair.Key).mapId == NonMonoSingleton<User>.instance.userMap.curMapId && isConditionDone(pair.Key))
            {
                return true;
            }
        }

        return false;
    }

    public void summon(int tableId)
    {
        List<int> counts = m_conditionCounts[tableId];
        for (int i = 0; i < counts.Count; ++i)
        {
            counts[i] = 0;
        }

        m_curSummonedId = tableId;
        createSummonScheduler(DateTime.Now);

        saveData();

        MonoSingleton<GameMsgManager>.instance.addMsg(new MsgUIRefreshSummonMini());
        MonoSingleton<GameMsgManager>.instance.addMsg(new MsgUIRefreshBookMarker());
    }

    private void createSummonScheduler(DateTime startTime)
    {
        MonoSingleton<GameSchedulerManager>.instance.CreateScheduler((int)eScheduleWorkType.Summon, m_curSummonedId, startTime,
            TimeSpan.FromSeconds(getRow(m_curSummonedId).summonTime), result => endSummon(), false);
    }

    /// <summary>
    /// The time is up: the boss leaves the field and the summon ends.
    /// </summary>
    private void endSummon()
    {
        PlayScene playScene;
        if (MonoSingleton<GameSceneManager>.instance.tryGetCurrentScene(eScene.Play, out playScene))
        {
            playScene.mapMgr.getFieldMap<FishingFieldMap>().setIgnoreActiveSummon(0, m_curSummonedId, false, false);
        }

        removeSummon();
    }

    /// <summary>
    /// Ends the running summon and its timer; the field's boss is left to the caller.
    /// </summary>
    public void removeSummon()
    {
        MonoSingleton<GameSchedulerManager>.instance.RemoveScheduleWork((int)eScheduleWorkType.Summon, m_curSummonedId);
        m_curSummonedId = 0;

        saveData();

        MonoSingleton<GameMsgManager>.instance.addMsg(new MsgUIRefreshSummonMini());
    }

    public override void setData(SerializeData data)
    {
        if (!isInitialized)
        {
            return;
        }

        if (null == data)
        {
            return;
        }

        UserSummonData.Data userData = data as UserSummonData.Data;
        for (int i = 0; i < userData.summonDatas.Count; ++i)
        {
            // Saved rows missing from the current table are ignored.
            if (m_conditionCounts.TryGetValue(userData.summonDatas[i].tableId, out List<int> counts))
            {
                List<int> savedCounts = userData.summonDatas[i].conditionCounts;
                for (int j = 0; j < counts.Count && j < savedCounts.Count; ++j)
                {
                    counts[j] = savedCounts[j];
                }
            }
        }

        // A running summon keeps its saved start; one already past its end ends on the scheduler's
        // next update.
        if (0 < userData.curSummonedId && DateTime.TryParse(userData.startTime, out DateTime startTime))
        {
            m_curSummonedId = userData.curSummonedId;
            createSummonScheduler(startTime);
        }
    }

    public override void saveData()
    {
        if (!isInitialized)
        {
            return;
        }

        UserSummonData.Data data = new UserSummonData.Data();
        foreach (var pair in m_conditionCounts)
        {
            UserSummonData.SummonData summonData = new UserSummonData.SummonData();
            summonData.tableId = pair.Key;
            summonData.conditionCounts.AddRange(pair.Value);

            data.summonDatas.Add(summonData);
        }

        data.curSummonedId = m_curSummonedId;
        ScheduleWork scheduleWork = MonoSingleton<GameSchedulerManager>.instance.GetScheduleWork((int)eScheduleWorkType.Summon, m_curSummonedId);
        data.startTime = null != scheduleWork ? scheduleWork.StartTime.ToString() : string.Empty;

        UserDataSerializer userDataSerializer = new UserDataSerializer();
        userDataSerializer.setData<UserSummonData, UserSummonData.Data>(eUserDataKey.Summon, data);
    }
}
