/// <summary>
/// An ad placement keyed by eAdsSystem; intervalTime is its cooldown in seconds (0 or less: none).
/// </summary>
public class AdsSystemRow : TableRow
{
    public float intervalTime { get; set; }
}
