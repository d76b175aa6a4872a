using System.Collections;
using UnityEngine;

/// <summary>
/// Shows the logo for a moment, then loads the game data.
/// </summary>
public class LogoScene : GameScene
{
    private const float SHOW_TIME = 2.0f;

    public override void initialize()
    {
        base.initialize();

        StartCoroutine(coLoadData());
    }

    private IEnumerator coLoadData()
    {
        yield return new WaitForSecondsRealtime(SHOW_TIME);

        var container = new GameSceneLoadingContainer();
        container.add(new GameLoadingItemLoadScene(eScene.LoadData, new LoadDataLoadSceneData()));
        container.start();
    }
}
