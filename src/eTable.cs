/// <summary>
/// Table numbers by name, the same numbers as GameTableManager.eType.
/// </summary>
public enum eTable
{
    /// <summary>
    /// Each member copies the number of the GameTableManager.eType member of the same name, so the
    /// two enums cannot drift apart and casting between them gives the same table.
    /// </summary>
    Fish = (int)GameTableManager.eType.Fish,
    Map = (int)GameTableManager.eType.Map,
    OptionItem = (int)GameTableManager.eType.OptionItem,
    Boat = (int)GameTableManager.eType.Boat,
    Crew = (int)GameTableManager.eType.Crew,
    Rod = (int)GameTableManager.eType.Rod,
    Reel = (int)GameTableManager.eType.Reel,
    Chest = (int)GameTableManager.eType.Chest,
    FishLine = (int)GameTableManager.eType.FishLine,
    Common = (int)GameTableManager.eType.Common,
    DailyReserve = (int)GameTableManager.eType.DailyReserve,
    Quest = (int)GameTableManager.eType.Quest,
    Reward = (int)GameTableManager.eType.Reward,
    RewardPackage = (int)GameTableManager.eType.RewardPackage,
    Shop = (int)GameTableManager.eType.Shop,
    InApp = (int)GameTableManager.eType.InApp,
    AdsSystem = (int)GameTableManager.eType.AdsSystem,
    /// <summary>
    /// UserSummon reads its rows and condition lists through getTable and getRow with this key.
    /// </summary>
    Summon = (int)GameTableManager.eType.Summon,
    Aquarium = (int)GameTableManager.eType.Aquarium,
    AquariumSlot = (int)GameTableManager.eType.AquariumSlot,
}
