/// <summary>
/// Unit suffixes for distances.
/// </summary>
public class eStringDistance
{
    public const string Yard = "yd";
    public const string Meter = "m";
}
