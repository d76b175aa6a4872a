/// <summary>
/// Chest table row ids.
/// </summary>
public enum eChest
{
    Wood = 1,
    Silver = 2,
    Gold = 3,
}
