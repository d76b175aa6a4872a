/// <summary>
/// One common value, keyed by eCommon.
/// </summary>
public class CommonRow : TableRow
{
    public int intValue { get; set; }
    public float floatVlaue { get; set; }
}
