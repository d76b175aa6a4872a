/// <summary>
/// LoadMap scene: the map the player moves to.
/// </summary>
public class LoadMapLoadSceneData : GameLoadSceneData
{
    public int mapId;
}
