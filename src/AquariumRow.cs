using System.Collections.Generic;

/// <summary>
/// An aquarium: the most uncollected gold it holds, the feeding time in seconds and the slots it starts with.
/// </summary>
public class AquariumRow : TableRow
{
    public long maxSafeGold { get; set; }
    public int feedTime { get; set; }
    public List<int> defaultSlotIds { get; set; } = new List<int>();

    public bool containDefaultSlotId(int slotId)
    {
        return defaultSlotIds.Contains(slotId);
    }
}
