/// <summary>
/// One daily reminder reward; nextId is the reward booked after it.
/// </summary>
public class DailyReserveRow : TableRow
{
    public int rewardId { get; set; }
    public int nextId { get; set; }
}
