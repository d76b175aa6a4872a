using System.Collections;
using UnityEngine;
using NLib;

/// <summary>
/// Loads a scene by instantiating its two roots, the scene object (Scene/&lt;name&gt;Scene) and its UI
/// scene (Scene/UI&lt;name&gt;Scene, under the UI canvas below the windows), in place of the current ones.
/// </summary>
public class GameSceneManager : MonoSingleton<GameSceneManager>
{
    private eScene m_curSceneType;
    private GameScene m_curScene;
    private UIScene m_curUIScene;
    private bool m_isLoading;

    /// <summary>
    /// True from the start of a load until the new scene is initialized.
    /// </summary>
    public bool isLoading
    {
        get { return m_isLoading; }
    }

    public T getCurrentScene<T>() where T : GameScene
    {
        return m_curScene as T;
    }

    public T getCurrentUI<T>() where T : UIScene
    {
        return m_curUIScene as T;
    }

    /// <summary>
    /// Gives the current scene only when it is the asked one and of type T.
    /// </summary>
    public bool tryGetCurrentScene<T>(eScene scene, out T outScene) where T : GameScene
    {
        outScene = (m_curSceneType == scene) ? m_curScene as T : null;
        return outScene != null;
    }

    /// <summary>
    /// The current scene stays current for one more frame, so whoever started the load can still
    /// reach it; then it is destroyed and the new one is built and initialized.
    /// </summary>
    public IEnumerator loadScene(eScene scene, GameLoadSceneData loadSceneData)
    {
        m_isLoading = true;
        yield return null;

        if (m_curScene != null)
        {
            Destroy(m_curScene.gameObject);
            Destroy(m_curUIScene.gameObject);
            // The new scene's camera is not blurred: time stopped under the old one's windows runs again.
            Time.timeScale = 1f;
        }

        string name = scene.ToString() + "Scene";
        var uiScene = MonoSingleton<ResourceManager>.instance.instantiate<UIScene>("Scene/UI" + name, MonoSingleton<GameUIManager>.instance.getCanvas().transform);
        var gameScene = MonoSingleton<ResourceManager>.instance.instantiate<GameScene>("Scene/" + name, null);

        m_curSceneType = scene;
        m_curScene = gameScene;
        m_curUIScene = uiScene;

        gameScene.setUp(uiScene, loadSceneData);
        gameScene.initialize();

        m_isLoading = false;
    }
}
