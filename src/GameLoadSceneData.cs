/// <summary>
/// What a scene is given when it loads; the scenes that need more take a subclass.
/// </summary>
public class GameLoadSceneData
{
}
