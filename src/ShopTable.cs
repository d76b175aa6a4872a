/// <summary>
/// Holds the ShopRow rows by id, read from a JSON array.
/// </summary>
public class ShopTable : Table<ShopRow> { }
