/// <summary>
/// Holds the daily reminder rows, chained to the next one by nextId.
/// </summary>
public class DailyReserveTable : Table<DailyReserveRow> { }
