using System.Collections.Generic;

public class SummonTable : Table<SummonRow>
{
    /// <summary>
    /// The rows of one map in table order.
    /// </summary>
    public List<SummonRow>.Enumerator getMapByRowsEnumerator(int mapId)
    {
        List<SummonRow> rows = new List<SummonRow>();
        foreach (SummonRow row in m_rows.Values)
        {
            if (row.mapId == mapId)
                rows.Add(row);
        }
        return rows.GetEnumerator();
    }
}
