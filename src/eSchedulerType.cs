/// <summary>
/// The free gold ad timer is the shop's ad cooldown group.
/// </summary>
public enum eSchedulerType
{
    Timer = (int)eScheduler.Shop,
}
