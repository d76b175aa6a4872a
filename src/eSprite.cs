/// <summary>
/// Sprite names passed where the code asks for a sprite by name.
/// </summary>
public class eSprite
{
    public const string IconWarning = "IconWarning";
    public const string IconGrade1 = "IconGrade1";
}
