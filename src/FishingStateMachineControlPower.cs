/*
 * Lets the player choose casting power. On entry the fishing panel is hidden and the power gauge
 * shown, and each update waits for the fishing button to be released. On release it reads and
 * stops the gauge and moves the casting end dummy along +x in proportion to the power and the
 * user's line length. It then hides the gauge, disables the button and switches to Casting, whose
 * flight uses the dummies set here.
 */
using System.Collections.Generic;
using NLib;
using UnityEngine;

public class FishingStateMachineControlPower : FishingStateMachineCase {
	List<Vector3> m_flyPoints = null;
	FishHook m_fishHook = null;
	Transform m_castingStartPointDummy = null;
	Transform m_castingEndPointDummy = null;
	UIPlayCastingPowerGauge m_uiPlayCastingPowerGauge = null;
	UIPlayFishingButton m_uiPlayFishingButton = null;

	public FishingStateMachineControlPower(StateMachine stateMachine, FishingManager fishingMgr) : base(stateMachine, fishingMgr) {
		m_fishHook = m_fishingMgr.player.fishHook;
		m_castingStartPointDummy = m_fishingMgr.castingStartPointDummy;
		m_castingEndPointDummy = m_fishingMgr.castingEndPointDummy;

		// UI references are cached once at construction; if the current UI is not a UIPlayScene
		// they stay null.
		UIPlayScene uiPlayScene = MonoSingleton<GameSceneManager>.instance.getCurrentUI<UIPlayScene>();
		if (uiPlayScene != null) {
			m_uiPlayCastingPowerGauge = uiPlayScene.uiPlayCastingPowerGauge;
			m_uiPlayFishingButton = uiPlayScene.uiPlayBottom.uiPlayFishingButton;
		}
	}

	public override void begin(params object[] args) {
		base.begin(args);
		Console.trace("FishingState : ControlPower");
		MonoSingleton<GameMsgManager>.instance.addMsg(new MsgUISetActiveByFishingPanel(false, true));
		m_uiPlayCastingPowerGauge.setActive(true);
	}

	public override void update() {
		base.update();
		if (m_uiPlayFishingButton.isPointerUp) {
			float power = m_uiPlayCastingPowerGauge.getCastingPowerAndStop();
			float maxLength = User.instance.userStatus.length;
			Vector3 castingEndPoint = m_castingEndPointDummy.position;
			// For example, length 100 and power 0.5 move the end point 50 units right of the
			// dummy's current position; Idle's begin calls resetEndCastingPointDummy before each
			// round.
			castingEndPoint.x += maxLength * power;
			m_castingStartPointDummy.position = m_fishHook.position;
			m_castingEndPointDummy.position = castingEndPoint;
			m_uiPlayCastingPowerGauge.setActive(false);
			m_uiPlayFishingButton.setMode(UIPlayFishingButton.Mode.None);
			setCase((int)FishingStateMachine.eCase.Casting);
		}
	}
}
