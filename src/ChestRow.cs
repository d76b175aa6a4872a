/// <summary>
/// A chest and the reward inside; notificatorPrefabIndex picks its item prefab in the play notificator.
/// </summary>
public class ChestRow : TableRow
{
    public int rewardId { get; set; }
    public string closeSpriteName { get; set; }
    public int notificatorPrefabIndex { get; set; }
}
