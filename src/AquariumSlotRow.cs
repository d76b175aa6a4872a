/// <summary>
/// Aquarium slot n; its price buys the next slot while n slots are owned.
/// </summary>
public class AquariumSlotRow : TableRow
{
    public int price { get; set; }
    public ePriceType priceType { get; set; }
}
