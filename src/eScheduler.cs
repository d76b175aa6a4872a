/// <summary>
/// Scheduler groups: fish respawn (keyed by fish uid), the shop's ad cooldown (by adsSystemId) and the
/// boss summon timer (by summon table id). One key space with the other scheduler enums.
/// </summary>
public enum eScheduler
{
    Fish = 4,
    Shop = 5,
    BossTime = 6,
}
