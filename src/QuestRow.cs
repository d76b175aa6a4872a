using System.Collections.Generic;

/// <summary>
/// A quest of one slot on one map: catch each of fishIds.
/// </summary>
public class QuestRow : TableRow
{
    public int nameId { get; set; }
    public eQuestSlot slot { get; set; }
    public int mapId { get; set; }
    public List<int> fishIds { get; set; } = new List<int>();

    public int fishIdsCount { get { return fishIds.Count; } }

    public List<int>.Enumerator getFishEnumerator()
    {
        return fishIds.GetEnumerator();
    }

    public bool containFishId(int fishId)
    {
        return fishIds.Contains(fishId);
    }
}
