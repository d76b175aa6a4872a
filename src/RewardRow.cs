/// <summary>
/// A reward: gold between minCount and maxCount, option item itemId, no-ads, or package rewardPackageId.
/// </summary>
public class RewardRow : TableRow
{
    public eRewardType rewardType { get; set; }
    public int minCount { get; set; }
    public int maxCount { get; set; }
    public int itemId { get; set; }
    public int rewardPackageId { get; set; }
    public string spriteName { get; set; }
}
