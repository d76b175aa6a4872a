/// <summary>
/// Holds the MapRow rows by id, read from a JSON array.
/// </summary>
public class MapTable : Table<MapRow> { }
