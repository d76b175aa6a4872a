/*
 * Drives the boat while the move panel is held. Each update steers the Player left or right by
 * which half of the screen the pointer is on, toggles the wake emission and vibrates once when an
 * edge is reached. After release the boat coasts until Player's acceleration drops to 0.35 or
 * less; then it is stopped and the machine returns to Idle. begin and end swap the move panel and
 * the fishing panels and tighten, then loosen, the line.
 */
using NLib;
using UnityEngine;
using Object = UnityEngine.Object;

public class FishingStateMachineMove : FishingStateMachineCase {
	UITouchPanel m_uiMoveTouchPanel = null;
	UIPlayBottom m_uiPlayBottom = null;
	bool isRunVibration = false;
	public FishingStateMachineMove(StateMachine stateMachine, FishingManager fishingMgr) : base(stateMachine, fishingMgr) {

	}

	public override void begin(params object[] args) {
		Console.trace("FishingState : Move");
		MonoSingleton<GameMsgManager>.instance.addMsg(new MsgUISetActiveByMovePanel(false, true));
		MonoSingleton<GameMsgManager>.instance.addMsg(new MsgSetCameraState(CameraController.eCamera.Move, m_fishingMgr.player.defaultCameraDummy));
		UIPlayScene uiPlayScene = MonoSingleton<GameSceneManager>.instance.getCurrentUI<UIPlayScene>();
		if (uiPlayScene != null) {
			m_uiPlayBottom = uiPlayScene.uiPlayBottom;
			m_uiMoveTouchPanel = uiPlayScene.uiMoveTouchPanel;
		}

		m_fishingMgr.player.fishLine.excuteTight();
	}

	public override void update() {
		if (m_uiMoveTouchPanel.isPointerDowned) {
				// At either edge (x exactly 0 or boatMoveEndPosX) the wake is off; anywhere
				// between, it is on and the vibration flag is re-armed, so the next edge hit
				// vibrates again.
				if (m_fishingMgr.player.position.x == 0.0f || m_fishingMgr.player.position.x == m_fishingMgr.player.boatMoveEndPosX) {
					m_fishingMgr.player.boat.setActiveEmmision(false);
				}
				else {
					m_fishingMgr.player.boat.setActiveEmmision(true);
					isRunVibration = false;
				}
				
				// A pointer exactly at the middle of the screen moves neither way.
				if (Screen.width * 0.5f < Input.mousePosition.x) {
					m_fishingMgr.player.move(Player.MoveDirection.Right);
					if (isRunVibration == false)
					{
						if (m_fishingMgr.player.position.x == m_fishingMgr.player.boatMoveEndPosX)
						{
							VibrationManager.triggerFailure();
							isRunVibration = true;
						}
					}
				}
				else if (Input.mousePosition.x < Screen.width * 0.5f) {
					m_fishingMgr.player.move(Player.MoveDirection.Left);
					if (isRunVibration == false)
					{
						if (m_fishingMgr.player.position.x == 0)
						{
							VibrationManager.triggerFailure();
							isRunVibration = true;
						}
					}
				}
		}
		else {
			m_fishingMgr.player.boat.setActiveEmmision(false);
			// 0.35 is the same threshold at or below which Player.updateMove stops translating, so
			// the state is left only once the boat has stopped moving.
			if (m_fishingMgr.player.acceleration <= 0.35f) {
				m_fishingMgr.player.stop();
				setCase((int)FishingStateMachine.eCase.Idle);
			}
		}
	}

	public override void end() {
		base.end();
		MonoSingleton<GameMsgManager>.instance.addMsg(new MsgUISetActiveByMovePanel(true, true));
		m_uiPlayBottom.setActivePanel(true, false);
		m_fishingMgr.player.fishLine.excuteLoose();
	}
}
