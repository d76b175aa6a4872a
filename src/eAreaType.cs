/// <summary>
/// Areas whose name banner UIAreaTitle shows.
/// </summary>
public enum eAreaType
{
    Port,
    Sea,
    Aquarium,
}
