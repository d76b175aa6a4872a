using System;
using System.Collections.Generic;

public class QuestTable : Table<QuestRow>
{
    private static Random s_random = new Random();

    /// <summary>
    /// A random row of the slot on one of the given maps, or null when there is none.
    /// </summary>
    public QuestRow getRandRowBySlotIdx(eQuestSlot slot, List<int> mapIds)
    {
        List<QuestRow> rows = new List<QuestRow>();
        foreach (QuestRow row in m_rows.Values)
        {
            if (row.slot == slot && mapIds.Contains(row.mapId))
                rows.Add(row);
        }
        return rows.Count == 0 ? null : rows[s_random.Next(rows.Count)];
    }
}
