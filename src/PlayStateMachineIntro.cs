using NLib;

/// <summary>
/// The first time, shows the cartoon, whose end enters Intro again; then shows the play UI, starts
/// fishing and the tutorials not done yet.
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

        // A chain left half done goes on from its first step not done; the reeling chain starts
        // only at a reeling.
        runTutorialChain((int)eTutorial.ST);
        if (NonMonoSingleton<User>.instance.userTutorial.isCompleted((int)eTutorial.RE))
        {
            runTutorialChain((int)eTutorial.RE);
        }
    }

    private void runTutorialChain(int tableId)
    {
        while (tableId != 0 && NonMonoSingleton<User>.instance.userTutorial.isCompleted(tableId))
        {
            tableId = NonMonoSingleton<GameTableManager>.instance.getRow<TutorialRow>((int)GameTableManager.eType.Tutorial, tableId).nextId;
        }
        NonMonoSingleton<TutorialManager>.instance.runTutorial(tableId);
    }
}
