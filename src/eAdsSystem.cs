/// <summary>
/// AdsSystem table row ids; a shop row's adsSystemId is one of these. The shop's free gold ad is the
/// free gold whose cooldown UserShopFreeGold keeps.
/// </summary>
public enum eAdsSystem
{
    RecoveryBait = 1,
    ExpandAquariumSlot = 2,
    FreeGold = 3,
    ShopFreeGold = FreeGold,
    ShopGold = 4,
}
