/// <summary>
/// Holds the OptionItemRow rows by id, read from a JSON array.
/// </summary>
public class OptionItemTable : Table<OptionItemRow> { }
