/// <summary>
/// A store product.
/// </summary>
public class InAppRow : TableRow
{
    public string productId { get; set; }
}
