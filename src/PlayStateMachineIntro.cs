using NLib;

/// <summary>
/// The first time, shows the cartoon, whose end enters Intro again; then shows the play UI, starts
/// fishing and the first tutorials.
/// </summary>
public class PlayStateMachineIntro : PlayStateMachineCase
{
    public PlayStateMachineIntro(StateMachine stateMachine, PlayScene playScene) : base(stateMachine, playScene)
    {
    }

    public override void begin(params object[] args)
    {
        base.begin(args);
        Console.trace("PlayState : Intro");

        if (NonMonoSingleton<User>.instance.userInfo.isShowCartoon == false)
        {
            MonoSingleton<SoundManager>.instance.play(eResource.BgmCartoon, SoundType.BGM, 0.0f, 0.0f, true);
            ResourceManager.instance.instantiate<UICartoon>("UI/UICartoon", MonoSingleton<GameUIManager>.instance.getCanvas().transform);
            return;
        }

        m_playScene.getUI<UIPlayScene>().setActiveMainPanel(true, true);

        m_playScene.fishingMgr.setStateCase(FishingStateMachine.eCase.Idle);

        NonMonoSingleton<TutorialManager>.instance.runTutorial((int)eTutorial.ST);
    }
}
