/// <summary>
/// Crew animations; the names are the Spine animation names.
/// </summary>
public enum eCrewAni
{
    Idle,
    Casting,
    Reeling,
}
