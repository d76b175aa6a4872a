/// <summary>
/// Background music and sound effects, each muted by its own user option.
/// </summary>
public enum SoundType
{
    BGM,
    SE,
}
