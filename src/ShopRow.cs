/// <summary>
/// A shop entry: prefabIndex picks its item prefab (ads or in-app), paid by ad (adsSystemId) or in-app
/// product (inAppId) for the reward rewardId.
/// </summary>
public class ShopRow : TableRow
{
    public int prefabIndex { get; set; }
    public int titleId { get; set; }
    public int descId { get; set; }
    public int rewardId { get; set; }
    public ePriceType priceType { get; set; }
    public int adsSystemId { get; set; }
    public int inAppId { get; set; }
}
