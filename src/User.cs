/*
 * Gathers the player's data parts behind one singleton, each exposed by its own property.
 * initialize works in three passes: it creates all twenty parts, runs each part's initialize
 * through one array, then reads the save once and feeds each part its key's data in a set order
 * before the status calculation. A second call replaces every part with new objects, so any part
 * reference kept from before goes stale.
 */
using NLib;

/// <summary>
/// The player's data, one part per save key. initialize builds every part fresh (after the tables),
/// hands each the data UserDataSerializer read for its key and then calculates the status.
/// </summary>
public class User : NonMonoSingleton<User>
{
    /// <summary>
    /// The setters are private, so only initialize replaces the parts; other code reads them
    /// through the singleton, as in User.instance.userInfo.
    /// </summary>
    public UserInfo userInfo { get; private set; }
    public UserCurrency userCurrency { get; private set; }
    public UserOptionItem userOptionItem { get; private set; }
    public UserChest userChest { get; private set; }
    public UserCrew userCrew { get; private set; }
    public UserBoat userBoat { get; private set; }
    public UserCarry userCarry { get; private set; }
    public UserQuest userQuest { get; private set; }
    public UserRod userRod { get; private set; }
    public UserReel userReel { get; private set; }
    public UserFishLine userFishLine { get; private set; }
    public UserAquarium userAquarium { get; private set; }
    public UserCatalog userCatalog { get; private set; }
    public UserMap userMap { get; private set; }
    public UserDailyReserve userDailyReserve { get; private set; }
    public UserTutorial userTutorial { get; private set; }
    public UserShopFreeGold userShopFreeGold { get; private set; }
    public UserSummon userSummon { get; private set; }
    public UserStatus userStatus { get; private set; }
    public UserContinuousLoginBait userContinuousLoginBait { get; private set; }

    public void initialize()
    {
        // Every part is created before any part is initialized or loaded, so a part that reaches
        // another through the singleton during initialize or setData finds an object rather than
        // null.
        userInfo = new UserInfo();
        userCurrency = new UserCurrency();
        userOptionItem = new UserOptionItem();
        userChest = new UserChest();
        userCrew = new UserCrew();
        userBoat = new UserBoat();
        userCarry = new UserCarry();
        userQuest = new UserQuest();
        userRod = new UserRod();
        userReel = new UserReel();
        userFishLine = new UserFishLine();
        userAquarium = new UserAquarium();
        userCatalog = new UserCatalog();
        userMap = new UserMap();
        userDailyReserve = new UserDailyReserve();
        userTutorial = new UserTutorial();
        userShopFreeGold = new UserShopFreeGold();
        userSummon = new UserSummon();
        userStatus = new UserStatus();
        userContinuousLoginBait = new UserContinuousLoginBait();

        // The array lists all twenty parts; a new part has to be added here as well as to the
        // setData lines below, or its initialize never runs and isInitialized stays false.
        UserBase[] parts = { userInfo, userCurrency, userOptionItem, userChest, userCrew, userBoat, userCarry, userQuest,
            userRod, userReel, userFishLine, userAquarium, userCatalog, userMap, userDailyReserve, userTutorial,
            userShopFreeGold, userSummon, userStatus, userContinuousLoginBait };
        foreach (UserBase part in parts)
        {
            part.initialize();
        }

        // A key never saved hands its part null, and the part keeps the defaults it just set.
        UserDataSerializer serializer = new UserDataSerializer();
        // readAllData runs once, before the getData calls below, each of which asks for a single
        // key.
        serializer.readAllData();

        // Each line pairs one key with its data class and that class's Data type; a new part needs
        // its own line here.
        userInfo.setData(serializer.getData<UserInfoData, UserInfoData.Data>(eUserDataKey.Info));
        userCurrency.setData(serializer.getData<UserCurrencyData, UserCurrencyData.Data>(eUserDataKey.Currency));
        userOptionItem.setData(serializer.getData<UserOptionItemData, UserOptionItemData.Data>(eUserDataKey.OptionItem));
        userChest.setData(serializer.getData<UserChestData, UserChestData.Data>(eUserDataKey.Chest));
        userCrew.setData(serializer.getData<UserCrewData, UserCrewData.Data>(eUserDataKey.Crew));
        userBoat.setData(serializer.getData<UserBoatData, UserBoatData.Data>(eUserDataKey.Boat));
        userCarry.setData(serializer.getData<UserCarryData, UserCarryData.Data>(eUserDataKey.Carry));
        // Maps before quests: fresh quests are rolled over the acquired maps.
        userMap.setData(serializer.getData<UserMapData, UserMapData.Data>(eUserDataKey.Map));
        userQuest.setData(serializer.getData<UserQuestData, UserQuestData.Data>(eUserDataKey.Quest));
        userRod.setData(serializer.getData<UserRodData, UserRodData.Data>(eUserDataKey.Rod));
        userReel.setData(serializer.getData<UserReelData, UserReelData.Data>(eUserDataKey.Reel));
        userFishLine.setData(serializer.getData<UserFishLineData, UserFishLineData.Data>(eUserDataKey.FishLine));
        userAquarium.setData(serializer.getData<UserAquariumData, UserAquariumData.Data>(eUserDataKey.Aquarium));
        userCatalog.setData(serializer.getData<UserCatalogData, UserCatalogData.Data>(eUserDataKey.Catalog));
        userDailyReserve.setData(serializer.getData<UserDailyReserveData, UserDailyReserveData.Data>(eUserDataKey.DailyReserve));
        userTutorial.setData(serializer.getData<UserTutorialData, UserTutorialData.Data>(eUserDataKey.Tutorial));
        userShopFreeGold.setData(serializer.getData<UserShopFreeGoldData, UserShopFreeGoldData.Data>(eUserDataKey.ShopFreeGold));
        userSummon.setData(serializer.getData<UserSummonData, UserSummonData.Data>(eUserDataKey.Summon));
        userStatus.setData(serializer.getData<UserStatusData, UserStatusData.Data>(eUserDataKey.Status));
        userContinuousLoginBait.setData(serializer.getData<UserContinuousLoginBaitData, UserContinuousLoginBaitData.Data>(eUserDataKey.ContinuousLoginBait));

        // calculate runs after every setData, so whatever parts it reads already hold their loaded
        // data.
        userStatus.calculate();
    }
}
