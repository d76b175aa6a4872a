/// <summary>
/// A boat: speed, how many fish it carries and how far it can move (the boat's move end x).
/// </summary>
public class BoatRow : TableRow
{
    public int nameId { get; set; }
    public string spriteName { get; set; }
    public int price { get; set; }
    public float speed { get; set; }
    public int carry { get; set; }
    public float move { get; set; }
}
