/*
 * Starting phase that only logs its entry and never switches to another case itself.
 */
using NLib;

public class FishingStateMachineIntro : FishingStateMachineCase {
	public FishingStateMachineIntro(StateMachine stateMachine, FishingManager fishingMgr) : base(stateMachine, fishingMgr) {

	}

	public override void begin(params object[] args) {
		base.begin(args);
		Console.trace("FishingState : Intro");
	}
}
