/// <summary>
/// Fish and bait size; bait of size n catches fish up to size n + 1.
/// </summary>
public enum eSizeType
{
    NONE = 0,
    Small = 1,
    Medium = 2,
    Large = 3,
}
