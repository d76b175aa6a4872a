/// <summary>
/// Reward kinds, numbered from 1 so that a default 0 matches none.
/// </summary>
public enum eRewardType
{
    Gold = 1,
    OptionItem = 2,
    NoAds = 3,
    Package = 4,
}
