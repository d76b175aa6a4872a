/// <summary>
/// Holds the aquarium slot rows, each pricing the next slot bought.
/// </summary>
public class AquariumSlotTable : Table<AquariumSlotRow> { }
