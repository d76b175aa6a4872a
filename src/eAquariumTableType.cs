/// <summary>
/// Aquarium table row ids.
/// </summary>
public class eAquariumTableType
{
    public const int DefaultAquarium = 1;
}
