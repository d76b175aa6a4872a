/// <summary>
/// Normal fish live in their habitats; Boss fish appear only when summoned.
/// </summary>
public enum eFishType
{
    Normal = 0,
    Boss = 1,
}
