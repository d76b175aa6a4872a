using UnityEngine;
using NLib;

/// <summary>
/// The aquarium: its fish swim in the map, the slots and the safe are in the UI. Entering it
/// makes it the current aquarium and revives its schedulers.
/// </summary>
public class AquariumScene : GameScene
{
    [SerializeField]
    private MapManager          m_mapMgr;
    [SerializeField]
    private CameraController    m_cameraController;

    #region Property
    public  MapManager          mapMgr              { get { return m_mapMgr; } }
    public  CameraController    cameraController    { get { return m_cameraController; } }
    #endregion // Property

    #region MonoBehaviour
    private void Awake()
    {
        Console.assert(m_mapMgr != null);
        Console.assert(m_cameraController != null);
    }
    #endregion // MonoBehaviour

    public override void initialize()
    {
        // The UI reads the current aquarium, so it is set before the UI initializes.
        int aquariumId = (loadSceneData as AquariumLoadSceneData).aquariumId;
        NonMonoSingleton<User>.instance.userInfo.curAquariumId = aquariumId;
        NonMonoSingleton<User>.instance.userAquarium.reviveScheduler(aquariumId);

        base.initialize();

        m_mapMgr.initialize();
        m_cameraController.initialize();
    }
}
