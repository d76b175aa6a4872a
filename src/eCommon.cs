/// <summary>
/// Row ids of the Common table.
/// </summary>
public enum eCommon
{
    DefaultGold = 1,
    MaxChest = 2,
    Bait_Hp = 3,
    FullReelSpeed = 4,
    HangedReelSpeed = 5,
    ReserveNotifyMinute = 6,
    AquariumCollectMinute = 7,
}
