using System.Collections.Generic;

/// <summary>
/// A boss summon on mapId: once every condition (catch count of fishId) is met, summonFishId appears
/// for summonTime seconds.
/// </summary>
public class SummonRow : TableRow
{
    public class Condition
    {
        public int fishId { get; set; }
        public int count { get; set; }
    }

    public int mapId { get; set; }
    public int summonFishId { get; set; }
    public int summonTime { get; set; }
    public List<Condition> conditions { get; set; } = new List<Condition>();

    public List<Condition>.Enumerator getConditionEnumerator()
    {
        return conditions.GetEnumerator();
    }

    public Condition getFirstCondition()
    {
        return conditions[0];
    }
}
