/*
 * Reeling phase. Each update shows the hook's depth and ends the phase once the hook is back
 * within the rod tip's height. Otherwise the fishing button controls the hook: a fresh press sets
 * the hook when it is far enough out and underwater. Holding reels at the hanged speed when a fish
 * is on, else at the normal speed, and release returns the crew to idle and lowers the water
 * trail.
 */
using NLib;
using UnityEngine;

public class FishingStateMachineReeling : FishingStateMachineCase {
	Crew m_crew = null;
	FishHook m_fishHook = null;
	UIPlayFishingButton m_uiPlayFishingButton = null;
	UIWaterDepth m_uiWaterDepth = null;

	public FishingStateMachineReeling(StateMachine stateMachine, FishingManager fishingMgr) : base(stateMachine, fishingMgr) {
		m_crew = m_fishingMgr.player.crew;
		m_fishHook = m_fishingMgr.player.fishHook;

		UIPlayScene uiPlayScene = MonoSingleton<GameSceneManager>.instance.getCurrentUI<UIPlayScene>();
		if (uiPlayScene != null) {
			m_uiPlayFishingButton = uiPlayScene.uiPlayBottom.uiPlayFishingButton;
			m_uiWaterDepth = uiPlayScene.uiWaterDepth;
		}
	}
	public override void begin(params object[] args) {
		base.begin(args);
		Console.trace("FishingState : Reeling");
		m_uiWaterDepth.setActive(true);
		m_uiPlayFishingButton.setMode(UIPlayFishingButton.Mode.Reeling);
		
		float hideTime;
		// The hide ability is applied only when the equipped item provides a HideBait value, which
		// is used as the hide time.
		if ( User.instance.userOptionItem.tryGetEquipAbilityValue( eAbilityType.HideBait, out hideTime ) ) {
			m_fishHook.setExecuteHide( true, hideTime );
		}
		
		TutorialManager.instance.runTutorial((int)eTutorial.RE);
	}

	public override void update() {
		base.update();
		// Depth is the hook's distance below y = 0, so y = -3.5 shows 3.5 and a hook above the
		// water shows 0.
		m_uiWaterDepth.setDepth(m_fishHook.position.y <= 0.0f ? Mathf.Abs(0.0f - m_fishHook.position.y) : 0.0f);

		Vector3 rodEndPosition = m_crew.rodEndRigidbody.position;
		Vector3 boatPosition = new Vector3(rodEndPosition.x, 0.0f, rodEndPosition.z);
		// Projecting the rod tip onto y = 0 makes this the tip's height above the water, e.g. a
		// tip at y = 4 gives 4; once the hook distance is at or below it, ReelingEnd takes over
		// before any input is handled.
		float originalFishLineDistance = Vector3.Distance(rodEndPosition, boatPosition);
		if (m_fishHook.distance <= originalFishLineDistance) {
			setCase((int)FishingStateMachine.eCase.ReelingEnd);
			return;
		}
		
		if (m_uiPlayFishingButton.isPointerDown) {
			float needDistance = GameSettings.instance.fishing.fishingLine.defaultFishLineDistance;
			
			if ( needDistance < m_fishHook.distance ) {
				if ( m_fishHook.position.y < 0.0f ) {
					m_fishHook.hooking();
					m_fishHook.setWaterTrailEmmision(30f);
				}
			}
		}

		if (m_uiPlayFishingButton.isPointerDowned) {
			if (m_crew.animationName() != eCrewAni.Reeling) {
				m_crew.setAni(eCrewAni.Reeling);
			}

			// Reeling proceeds only while the hook is farther out than the rod tip's height.
			if (originalFishLineDistance < m_fishHook.distance) {
				if (m_fishHook.hangedFish != null) {
					m_fishHook.reeling(User.instance.userStatus.hangedReelSpeed);
				}
				else {
					m_fishHook.reeling(User.instance.userStatus.reelSpeed);
				}
			}
		}

		if (m_uiPlayFishingButton.isPointerUp) {
			m_crew.setAni(eCrewAni.Idle);
			m_fishHook.setWaterTrailEmmision(5f);
		}
	}
}
