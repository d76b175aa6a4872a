/// <summary>
/// Languages of the string tables; the name is the file under Resources/String.
/// </summary>
public enum eLanguage
{
    En = 0,
}
