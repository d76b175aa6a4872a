/// <summary>
/// Option item abilities, one equip slot each except None.
/// </summary>
public enum eAbilityType
{
    None = 0,
    BaitGuard = 1,
    HideBait = 2,
    BaitGrade = 3,
    Fish = 4,
}
