/// <summary>
/// Price kinds, numbered from 1 so that a default 0 matches none.
/// </summary>
public enum ePriceType
{
    Gold = 1,
    Ads = 2,
    InApp = 3,
}
