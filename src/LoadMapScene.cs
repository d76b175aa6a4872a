using NLib;

/// <summary>
/// Makes the chosen map the current one, with the boat back at the start of the field, then loads
/// the Play scene.
/// </summary>
public class LoadMapScene : GameScene
{
    public override void initialize()
    {
        base.initialize();

        NonMonoSingleton<User>.instance.userMap.curMapId = (loadSceneData as LoadMapLoadSceneData).mapId;
        NonMonoSingleton<User>.instance.userInfo.curPlayerPosX = 0.0f;

        var container = new GameSceneLoadingContainer();
        container.add(new GameLoadingItemLoadScene(eScene.Play, new GameLoadSceneData()));
        container.start();
    }
}
