using UnityEngine;
using NLib;

/// <summary>
/// Base of every scene object: holds its UI scene and the data it was loaded with.
/// </summary>
public class GameScene : MonoBehaviour
{
    private UIScene m_uiScene;
    private GameLoadSceneData m_loadSceneData;

    protected GameLoadSceneData loadSceneData
    {
        get { return m_loadSceneData; }
    }

    public T getUI<T>() where T : UIScene
    {
        return m_uiScene as T;
    }

    /// <summary>
    /// Set by GameSceneManager before initialize.
    /// </summary>
    public void setUp(UIScene uiScene, GameLoadSceneData loadSceneData)
    {
        m_uiScene = uiScene;
        m_loadSceneData = loadSceneData;
    }

    /// <summary>
    /// Initializes the UI scene; subclasses then start their own parts.
    /// </summary>
    public virtual void initialize()
    {
        m_uiScene.initialize();
    }
}
