using NLib;

/// <summary>
/// A fish too big for the bait or too strong for the rod got away with the bait: the failed window
/// shows, the hook effects are reset, the equipped items are spent and the empty hook returns.
/// </summary>
public class FishingStateMachineFail : FishingStateMachineCase {
	public FishingStateMachineFail(StateMachine stateMachine, FishingManager fishingMgr) : base(stateMachine, fishingMgr) {

	}

	public override void begin(params object[] args) {
		base.begin(args);
		Console.trace("FishingState : Fail");

		// The window keeps the bait size for its recovery before the reset clears it.
		MonoSingleton<GameUIManager>.instance.openFailedWindow(new UIGameWindowCreateData());
		MonoSingleton<GameMsgManager>.instance.addMsg(new MsgResetHookEffect());

		// The fish took the equipped items with the bait, so the next cast does not bring them back.
		foreach (eAbilityType type in System.Enum.GetValues(typeof(eAbilityType))) {
			User.instance.userOptionItem.useItem(type);
		}

		User.instance.userInfo.fishingFailed = false;
		User.instance.userInfo.fishingFailedByPower = false;

		setCase((int)FishingStateMachine.eCase.ReelReturn);
	}
}
