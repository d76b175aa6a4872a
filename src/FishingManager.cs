using UnityEngine;
using NLib;

/// <summary>
/// Fishing on the play scene: the player, the cast points and the fishing state machine, driven
/// each frame.
/// </summary>
public class FishingManager : MonoBehaviour
{
    [SerializeField] private Player m_player;
    [SerializeField] private Transform m_castingStartPointDummy;
    [SerializeField] private Transform m_castingEndPointDummy;
    [SerializeField] private PortAreaTrigger m_portAreaTrigger;

    private FishingStateMachine m_stateMachine;
    // Where the cast end point sits from the player before a cast's reach is added.
    private Vector3 m_castingEndOffset;
    private bool m_isInPort;

    #region Property
    public Player player { get { return m_player; } }
    public Transform castingStartPointDummy { get { return m_castingStartPointDummy; } }
    public Transform castingEndPointDummy { get { return m_castingEndPointDummy; } }
    public PortAreaTrigger portAreaTrigger { get { return m_portAreaTrigger; } }
    #endregion // Property

    private void Awake()
    {
        Console.assert(m_player != null);
        Console.assert(m_castingStartPointDummy != null);
        Console.assert(m_castingEndPointDummy != null);
        Console.assert(m_portAreaTrigger != null);
    }

    /// <summary>
    /// Run by the play scene once it and its UI scene are loaded: the fishing states read the UI
    /// when they are built.
    /// </summary>
    public void initialize()
    {
        // The view places the end point as seen from the boat; it then goes along with the boat.
        m_castingEndOffset = m_castingEndPointDummy.localPosition;

        m_player.initialize();
        refreshMoveEnd();
        m_isInPort = m_portAreaTrigger.bounds.Intersects(m_player.boat.bounds);

        m_stateMachine = new FishingStateMachine();
        m_stateMachine.initialize(this);
        setStateCase(FishingStateMachine.eCase.Intro);
    }

    public void setStateCase(FishingStateMachine.eCase state, params object[] args)
    {
        m_stateMachine.setCase((int)state, args);
    }

    public FishingStateMachine.eCase getCurStateCase()
    {
        return (FishingStateMachine.eCase)m_stateMachine.curType;
    }

    public void resetEndCastingPointDummy()
    {
        m_castingEndPointDummy.position = m_player.position + m_castingEndOffset;
    }

    /// <summary>
    /// The boat may go as far as the current map and the equipped boat allow.
    /// </summary>
    public void refreshMoveEnd()
    {
        var mapRow = NonMonoSingleton<GameTableManager>.instance.getRow<MapRow>(eTable.Map, NonMonoSingleton<User>.instance.userMap.curMapId);
        m_player.mapMoveEndPosX = mapRow.moveEndPosX;
        m_player.boatMoveEndPosX = NonMonoSingleton<User>.instance.userStatus.boatMove;
    }

    private void Update()
    {
        if (m_stateMachine == null)
        {
            return;
        }

        m_player.update();
        m_stateMachine.update();

        // The area title changes as the boat crosses the port's edge.
        bool isInPort = m_portAreaTrigger.bounds.Intersects(m_player.boat.bounds);
        if (isInPort != m_isInPort)
        {
            m_isInPort = isInPort;
            MonoSingleton<GameMsgManager>.instance.addMsg(new MsgUIShowAreaTitleByPortAreaTrigger());
        }
    }

    private void FixedUpdate()
    {
        if (m_stateMachine == null)
        {
            return;
        }

        m_player.fixedUpdate();
    }
}
