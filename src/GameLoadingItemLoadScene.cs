using System.Collections;
using NLib;

/// <summary>
/// One step of a GameSceneLoadingContainer: loads a scene with its data.
/// </summary>
public class GameLoadingItemLoadScene
{
    private eScene m_scene;
    private GameLoadSceneData m_loadSceneData;

    public GameLoadingItemLoadScene(eScene scene, GameLoadSceneData loadSceneData)
    {
        m_scene = scene;
        m_loadSceneData = loadSceneData;
    }

    public IEnumerator load()
    {
        return MonoSingleton<GameSceneManager>.instance.loadScene(m_scene, m_loadSceneData);
    }
}
