/// <summary>
/// Holds the aquarium rows: gold cap, feeding time and starting slots.
/// </summary>
public class AquariumTable : Table<AquariumRow> { }
