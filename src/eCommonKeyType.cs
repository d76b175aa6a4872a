/// <summary>
/// Common table row ids as plain ints, the same key space as eCommon.
/// </summary>
public class eCommonKeyType
{
    public const int AquariumCollectMinute = (int)eCommon.AquariumCollectMinute;
}
