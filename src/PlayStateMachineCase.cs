using NLib;

/// <summary>
/// Base for every play state, giving each case access to its PlayScene.
/// </summary>
public class PlayStateMachineCase : StateMachineCase
{
    protected PlayScene m_playScene;

    public PlayStateMachineCase(StateMachine stateMachine, PlayScene playScene) : base(stateMachine)
    {
        m_playScene = playScene;
    }
}
