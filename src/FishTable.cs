using System.Collections.Generic;

public class FishTable : Table<FishRow>
{
    /// <summary>
    /// Every row of that size in table order, inactive rows included.
    /// </summary>
    public List<FishRow> getRowsBySizeType(eSizeType sizeType)
    {
        List<FishRow> rows = new List<FishRow>();
        foreach (FishRow row in m_rows.Values)
        {
            if (row.eSizeType == sizeType)
                rows.Add(row);
        }
        return rows;
    }
}
