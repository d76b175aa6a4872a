/// <summary>
/// Holds the fish line rows: level, length, upgrade price and next level.
/// </summary>
public class FishLineTable : Table<FishLineRow> { }
