/// <summary>
/// Holds the ReelRow rows by id, read from a JSON array.
/// </summary>
public class ReelTable : Table<ReelRow> { }
