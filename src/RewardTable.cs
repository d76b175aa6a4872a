/// <summary>
/// Holds the RewardRow rows by id, read from a JSON array.
/// </summary>
public class RewardTable : Table<RewardRow> { }
