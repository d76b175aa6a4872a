/// <summary>
/// A crew: goldBonusRate is added on top of a fish's sale price.
/// </summary>
public class CrewRow : TableRow
{
    public int nameId { get; set; }
    public string spriteName { get; set; }
    public int price { get; set; }
    public float goldBonusRate { get; set; }
}
