/// <summary>
/// The aquarium fish works are the fish end works UserAquarium keys by slot uid.
/// </summary>
public enum eScheduleWorkGroup
{
    AQUARIUM = (int)DataHelper.eSchedulerType.FishCollectFinalSchedule,
}
