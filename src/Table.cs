using System;
using System.Collections.Generic;
using Newtonsoft.Json;

/// <summary>
/// Rows of one table by id, kept in the order the data lists them.
/// </summary>
public abstract class Table
{
    protected Dictionary<int, TableRow> m_rows = new Dictionary<int, TableRow>();

    public int rowCount { get { return m_rows.Count; } }

    public int activeRowCount
    {
        get
        {
            int count = 0;
            foreach (var row in m_rows.Values)
            {
                if (row.active)
                    count++;
            }
            return count;
        }
    }

    public abstract void load(string json);

    /// <summary>
    /// Null for an id the table lacks.
    /// </summary>
    public T getRow<T>(int id) where T : TableRow
    {
        TableRow row;
        m_rows.TryGetValue(id, out row);
        return row as T;
    }

    public void forEach<T>(Action<int, T> action) where T : TableRow
    {
        foreach (var pair in m_rows)
        {
            action(pair.Key, pair.Value as T);
        }
    }

    public Dictionary<int, TableRow>.Enumerator getEnumerator()
    {
        return m_rows.GetEnumerator();
    }
}

/// <summary>
/// A table whose rows are all TRow, read from a JSON array of rows.
/// </summary>
public class Table<TRow> : Table where TRow : TableRow
{
    public override void load(string json)
    {
        m_rows.Clear();
        foreach (TRow row in JsonConvert.DeserializeObject<List<TRow>>(json))
        {
            m_rows.Add(row.id, row);
        }
    }

    public void forEach(Action<int, TRow> action)
    {
        forEach<TRow>(action);
    }
}
