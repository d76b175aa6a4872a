using System.Collections.Generic;

/// <summary>
/// A fish: size against the bait, power against the rod, sale price, aquarium gold (collect per second
/// for collectTime seconds), the maps it lives in, and the chest a catch brings (0 for none).
/// </summary>
public class FishRow : TableRow
{
    public int nameId { get; set; }
    public int descId { get; set; }
    public string spriteName { get; set; }
    public eSizeType eSizeType { get; set; }
    public eFishType fishType { get; set; }
    public float power { get; set; }
    public int price { get; set; }
    public int collect { get; set; }
    public int collectTime { get; set; }
    public int chestId { get; set; }
    public List<int> habitatMapIds { get; set; } = new List<int>();

    public List<int>.Enumerator getHabitatMapIdsEnumerator()
    {
        return habitatMapIds.GetEnumerator();
    }
}
