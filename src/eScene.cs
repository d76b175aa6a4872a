/// <summary>
/// The game's scenes; each loads the views Scene/&lt;name&gt;Scene and Scene/UI&lt;name&gt;Scene.
/// </summary>
public enum eScene
{
    Logo,
    LoadData,
    LoadMap,
    Play,
    Aquarium,
}
