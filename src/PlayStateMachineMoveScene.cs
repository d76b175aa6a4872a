using NLib;

/// <summary>
/// While the play scene loads away: the play UI fades out and the time of day is kept for the
/// next play scene.
/// </summary>
public class PlayStateMachineMoveScene : PlayStateMachineCase
{
    public PlayStateMachineMoveScene(StateMachine stateMachine, PlayScene playScene) : base(stateMachine, playScene)
    {
    }

    public override void begin(params object[] args)
    {
        base.begin(args);
        Console.trace("PlayState : MoveScene");

        m_playScene.getUI<UIPlayScene>().setActiveMainPanel(false, true);
        NonMonoSingleton<User>.instance.userInfo.curDayEvaluate = m_playScene.dayController.dayEvaluate;
    }
}
