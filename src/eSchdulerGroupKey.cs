/// <summary>
/// Work keys in a scheduler group: the shop's free gold cooldown is keyed by its adsSystemId.
/// </summary>
public enum eSchdulerGroupKey
{
    AdsFreeGold = (int)eAdsSystem.ShopFreeGold,
}
