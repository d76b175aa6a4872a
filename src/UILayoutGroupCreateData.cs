/// <summary>
/// Base create data for every layout group; groups that need more derive from it.
/// </summary>
public class UILayoutGroupCreateData
{
}
