/// <summary>
/// Row id values with a meaning of their own; None marks no row, e.g. the end of an upgrade chain.
/// </summary>
public enum eTableId
{
    None = 0,
}
