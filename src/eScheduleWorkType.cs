/// <summary>
/// The summon timer is the boss time group.
/// </summary>
public enum eScheduleWorkType
{
    Summon = (int)eScheduler.BossTime,
}
