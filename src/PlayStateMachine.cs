using NLib;

/// <summary>
/// The play scene's flow; each case is registered under its eCase value cast to int.
/// </summary>
public class PlayStateMachine : StateMachine
{
    public enum eCase
    {
        Intro,
        MoveScene,
    }

    public void initialize(PlayScene playScene)
    {
        base.initialize();
        addCase((int)eCase.Intro, new PlayStateMachineIntro(this, playScene));
        addCase((int)eCase.MoveScene, new PlayStateMachineMoveScene(this, playScene));
    }
}
