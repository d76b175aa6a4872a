/// <summary>
/// One reel level; lengthPercent lengthens the fish line by that fraction.
/// </summary>
public class ReelRow : TableRow
{
    public int level { get; set; }
    public float lengthPercent { get; set; }
    public int upgradePrice { get; set; }
    public int nextId { get; set; }
}
