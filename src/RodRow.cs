/// <summary>
/// One rod level; upgrading pays upgradePrice and moves to nextId (0 at the top).
/// </summary>
public class RodRow : TableRow
{
    public int level { get; set; }
    public float power { get; set; }
    public int upgradePrice { get; set; }
    public int nextId { get; set; }
}
