/// <summary>
/// Save data keys; each name is the PlayerPrefs key its data is stored under.
/// </summary>
public enum eUserDataKey
{
    Info,
    Currency,
    OptionItem,
    Chest,
    Crew,
    Boat,
    Carry,
    Quest,
    Rod,
    Reel,
    FishLine,
    Aquarium,
    Catalog,
    Map,
    DailyReserve,
    Tutorial,
    ShopFreeGold,
    Summon,
    Status,
    ContinuousLoginBait,
}
