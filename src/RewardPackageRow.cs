using System.Collections.Generic;

/// <summary>
/// A package of rewards, each a Reward table row.
/// </summary>
public class RewardPackageRow : TableRow
{
    public class Package
    {
        public int rewardItemId { get; set; }
    }

    public List<Package> packages { get; set; } = new List<Package>();

    public IEnumerable<Package> getPackageEnumerator()
    {
        return packages;
    }
}
