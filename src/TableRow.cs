/// <summary>
/// Base of every table row; rows are active unless their data says otherwise.
/// </summary>
public class TableRow
{
    public int id { get; set; }
    public bool active { get; set; } = true;
}
