/// <summary>
/// LoadData scene: isReLoad reads the saved user data again without loading the tables (after a
/// tutorial skip).
/// </summary>
public class LoadDataLoadSceneData : GameLoadSceneData
{
    public bool isReLoad;
}
