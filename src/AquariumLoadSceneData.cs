/// <summary>
/// Aquarium scene: the aquarium to show.
/// </summary>
public class AquariumLoadSceneData : GameLoadSceneData
{
    public int aquariumId;
}
