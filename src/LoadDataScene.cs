using System.Collections;
using NLib;

/// <summary>
/// Loads the tables, then the saved user data into User, then goes to the Play scene. A reload
/// (after a tutorial skip) reads the user data again and keeps the tables.
/// </summary>
public class LoadDataScene : GameScene
{
    public override void initialize()
    {
        base.initialize();

        StartCoroutine(coLoad());
    }

    private IEnumerator coLoad()
    {
        // One frame shows the loading screen before the work.
        yield return null;

        if ((loadSceneData as LoadDataLoadSceneData).isReLoad == false)
        {
            NonMonoSingleton<GameTableManager>.instance.initialize();
        }

        NonMonoSingleton<User>.instance.initialize();

        var container = new GameSceneLoadingContainer();
        container.add(new GameLoadingItemLoadScene(eScene.Play, new GameLoadSceneData()));
        container.start();
    }
}
