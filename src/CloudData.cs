/*
 * Bundles the per-key user records into one object, so UserDataSerializer can export or import the
 * whole save as a single JSON document. RestoreData carries the nine records that the restore
 * merge compares and applies.
 */
using NLib;
using System;
using UnityEngine;

[Serializable]
public class CloudData
{
    /// <summary>
    /// Each field starts as a new instance, and Json.NET keeps that default when the property is
    /// absent from the JSON. serializeCloudData, however, overwrites every field with whatever
    /// getData returns, null included.
    /// </summary>
    public UserInfoData.Data userInfoData = new UserInfoData.Data();
    public UserCurrencyData.Data userCurrencyData = new UserCurrencyData.Data();
    public UserOptionItemData.Data userOptionItemData = new UserOptionItemData.Data();
    public UserChestData.Data userChestData = new UserChestData.Data();

    public UserCrewData.Data userCrewData = new UserCrewData.Data();
    public UserBoatData.Data userBoatData = new UserBoatData.Data();
    public UserCarryData.Data userCarryData = new UserCarryData.Data();
    public UserQuestData.Data userQuestData = new UserQuestData.Data();

    public UserRodData.Data userRodData = new UserRodData.Data();
    public UserReelData.Data userReelData = new UserReelData.Data();
    public UserFishLineData.Data userFishLineData = new UserFishLineData.Data();

    public UserAquariumData.Data userAquariumData = new UserAquariumData.Data();
    public UserCatalogData.Data userCatalogData = new UserCatalogData.Data();
    public UserMapData.Data userMapData = new UserMapData.Data();
    public UserDailyReserveData.Data userDailyReserveData = new UserDailyReserveData.Data();
    public UserTutorialData.Data userTutorialData = new UserTutorialData.Data();
    
    public UserShopFreeGoldData.Data userShopFreeGold = new UserShopFreeGoldData.Data();
    public UserSummonData.Data userSummonData = new UserSummonData.Data();
    public UserStatusData.Data userStatusData = new UserStatusData.Data();

    public UserContinuousLoginBaitData.Data userContinuousLoginBaitData = new UserContinuousLoginBaitData.Data();
}

/// <summary>
/// Fields have no initializers, so a record absent from the JSON stays null. In the merge, a null
/// field means that side had no record.
/// </summary>
[Serializable]
public class RestoreData
{
    public UserCrewData.Data userCrewData;
    public UserBoatData.Data userBoatData;
    public UserMapData.Data userMapData;
    public UserAquariumData.Data userAquariumData;
    public UserInfoData.Data userInfoData;
    public UserRodData.Data userRodData;
    public UserReelData.Data userReelData;
    public UserFishLineData.Data userFishLineData;
    public UserCatalogData.Data userCatalogData;
}
