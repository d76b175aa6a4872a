/// <summary>
/// One fish line level with its length.
/// </summary>
public class FishLineRow : TableRow
{
    public int level { get; set; }
    public float length { get; set; }
    public int upgradePrice { get; set; }
    public int nextId { get; set; }
}
