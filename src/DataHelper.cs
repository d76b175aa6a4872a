/// <summary>
/// Names the aquarium's scheduler groups.
/// </summary>
public static class DataHelper
{
    public enum eSchedulerType
    {
        FeedSchedule = 1,
        CollectSchedule = 2,
        FishCollectFinalSchedule = 3,
    }
}
