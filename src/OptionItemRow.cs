/// <summary>
/// A bonus item bought with gold and equipped in its ability's slot; abilityValue is what the ability uses.
/// </summary>
public class OptionItemRow : TableRow
{
    public int nameId { get; set; }
    public int descId { get; set; }
    public string spriteName { get; set; }
    public int price { get; set; }
    public int maxCount { get; set; }
    public eAbilityType eAbilityType { get; set; }
    public float abilityValue { get; set; }
}
