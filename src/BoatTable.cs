/// <summary>
/// Holds the boat rows: look, price, speed, carry and move range.
/// </summary>
public class BoatTable : Table<BoatRow> { }
