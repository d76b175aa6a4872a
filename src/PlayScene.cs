using UnityEngine;
using NLib;

/// <summary>
/// The fishing field: map, camera, fishing and the day cycle, with the play flow on top. The boat
/// position and the time of day come back from UserInfo, where they were kept when the last play
/// scene was left.
/// </summary>
public class PlayScene : GameScene
{
    [SerializeField]
    private FishingManager      m_fishingMgr;
    [SerializeField]
    private MapManager          m_mapMgr;
    [SerializeField]
    private CameraController    m_cameraController;
    [SerializeField]
    private DayController       m_dayController;

    private PlayStateMachine    m_stateMachine = new PlayStateMachine();

    #region Property
    public  FishingManager      fishingMgr          { get { return m_fishingMgr; } }
    public  MapManager          mapMgr              { get { return m_mapMgr; } }
    public  CameraController    cameraController    { get { return m_cameraController; } }
    public  DayController       dayController       { get { return m_dayController; } }

    /// <summary>
    /// Set while the windows show a new summon: its time starts to run only when they are closed.
    /// </summary>
    public  bool                isPauseSummonTime   { get; set; }
    #endregion // Property

    #region MonoBehaviour
    private void Awake()
    {
        Console.assert(m_fishingMgr != null);
        Console.assert(m_mapMgr != null);
        Console.assert(m_cameraController != null);
        Console.assert(m_dayController != null);
    }

    private void Update()
    {
        m_stateMachine.update();

        if (isPauseSummonTime)
        {
            var work = MonoSingleton<GameSchedulerManager>.instance.GetScheduleWork(eScheduleWorkType.Summon, NonMonoSingleton<User>.instance.userSummon.curSummonedId);
            if (work != null)
            {
                work.Reset();
            }
        }
    }
    #endregion // MonoBehaviour

    public override void initialize()
    {
        base.initialize();

        var userInfo = NonMonoSingleton<User>.instance.userInfo;
        var player = m_fishingMgr.player;
        player.position = new Vector3(userInfo.curPlayerPosX, player.position.y, player.position.z);
        m_dayController.initialize(userInfo.curDayEvaluate);

        m_mapMgr.initialize();
        m_cameraController.initialize();
        m_fishingMgr.initialize();

        m_stateMachine.initialize(this);
        setStateCase(PlayStateMachine.eCase.Intro);
    }

    public void setStateCase(PlayStateMachine.eCase state, params object[] args)
    {
        m_stateMachine.setCase((int)state, args);
    }
}
