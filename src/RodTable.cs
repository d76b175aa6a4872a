public class RodTable : Table<RodRow>
{
    /// <summary>
    /// The level of the first rod, in table order (lowest level first), whose power reaches the given
    /// power; 0 when no rod does.
    /// </summary>
    public int getNeedLevelByPower(float power)
    {
        foreach (RodRow row in m_rows.Values)
        {
            if (power <= row.power)
                return row.level;
        }
        return 0;
    }
}
