/// <summary>
/// Table numbers under a second name; each is the GameTableManager.eType number.
/// </summary>
public enum eTableKey
{
    Map = (int)GameTableManager.eType.Map,
    Crew = (int)GameTableManager.eType.Crew,
    FishLine = (int)GameTableManager.eType.FishLine,
    Common = (int)GameTableManager.eType.Common,
    DailyReserve = (int)GameTableManager.eType.DailyReserve,
}
