/// <summary>
/// A fishing map: opened once openConditionFishId is in the catalog; the boat moves up to moveEndPosX in it.
/// </summary>
public class MapRow : TableRow
{
    public int mapNameId { get; set; }
    public string iconName { get; set; }
    public string iconMiniName { get; set; }
    public int openConditionFishId { get; set; }
    public float moveEndPosX { get; set; }
}
