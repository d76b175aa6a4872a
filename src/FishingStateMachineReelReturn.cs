using NLib;
using UnityEngine;

/// <summary>
/// The empty hook is reeled back on its own at full speed; at the boat fishing is idle again.
/// </summary>
public class FishingStateMachineReelReturn : FishingStateMachineCase {
	Crew m_crew = null;
	FishHook m_fishHook = null;
	UIPlayFishingButton m_uiPlayFishingButton = null;
	UIWaterDepth m_uiWaterDepth = null;

	public FishingStateMachineReelReturn(StateMachine stateMachine, FishingManager fishingMgr) : base(stateMachine, fishingMgr) {
		m_crew = m_fishingMgr.player.crew;
		m_fishHook = m_fishingMgr.player.fishHook;

		UIPlayScene uiPlayScene = MonoSingleton<GameSceneManager>.instance.getCurrentUI<UIPlayScene>();
		m_uiPlayFishingButton = uiPlayScene.uiPlayBottom.uiPlayFishingButton;
		m_uiWaterDepth = uiPlayScene.uiWaterDepth;
	}

	public override void begin(params object[] args) {
		base.begin(args);
		Console.trace("FishingState : ReelReturn");

		m_uiPlayFishingButton.setMode(UIPlayFishingButton.Mode.None);
		m_fishHook.setExecuteHide(false, 0f);
		m_crew.setAni(eCrewAni.Reeling);
	}

	public override void update() {
		base.update();

		// The same end as reeling: the hook within the rod end's height above the water.
		Vector3 rodEndPosition = m_crew.rodEndRigidbody.position;
		if (m_fishHook.distance <= rodEndPosition.y) {
			m_crew.setAni(eCrewAni.Idle);
			m_fishHook.setWaterTrailEmmision(0f);
			m_uiWaterDepth.setActive(false);
			m_fishHook.setStateCase(FishHook.eState.Idle);
			MonoSingleton<GameMsgManager>.instance.addMsg(new MsgUISetActiveByFishingPanel(true, true));
			setCase((int)FishingStateMachine.eCase.Idle);
			return;
		}

		m_fishHook.reeling(User.instance.userStatus.reelSpeed);
	}
}
