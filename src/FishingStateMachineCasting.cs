/*
 * Runs the casting phase. On entry it tightens the line, plays the casting animation, aims the
 * camera, pushes the hook and readies it, then registers a crew callback. When that callback
 * fires, the line is loosened and the hook flies from where it is now to the end dummy. When the
 * flight completes, the machine moves to Reeling and the camera follows the hook.
 */
using NLib;
using UnityEngine;

public class FishingStateMachineCasting : FishingStateMachineCase {
	FishHook m_fishHook = null;

	public FishingStateMachineCasting(StateMachine stateMachine, FishingManager fishingMgr) : base(stateMachine, fishingMgr) {
		m_fishHook = m_fishingMgr.player.fishHook;
	}

	public override void begin(params object[] args) {
		base.begin(args);
		Console.trace("FishingState : Casting");
		m_fishingMgr.player.fishLine.excuteTight();

		m_fishingMgr.player.crew.setAni(eCrewAni.Casting);
		MonoSingleton<GameMsgManager>.instance.addMsg(
			new MsgSetCameraState(CameraController.eCamera.CastingReady, m_fishHook.transform)
		);

		// A fixed push of magnitude 5200 along -x, applied at the hook body's position.
		m_fishHook.GetComponent<Rigidbody>().AddForceAtPosition(
			new Vector3(-1.0f, 0.0f, 0.0f) * 5200f, m_fishHook.rigidBodyPosition
		);
		
		m_fishHook.setStateCase(FishHook.eState.CastingReady);
		
		// Assigned on every begin, replacing any earlier callback; nothing in this class invokes
		// it, so the phase stays here until Crew calls it.
		m_fishingMgr.player.crew.castingCallback = () =>
		{
			m_fishingMgr.player.fishLine.excuteLoose();

			Transform startTransform = m_fishingMgr.castingStartPointDummy;
			Transform endTransform = m_fishingMgr.castingEndPointDummy;
			// The start dummy is moved to the hook's position at this moment, which may differ
			// from where ControlPower stored it once the push above has acted.
			startTransform.position = m_fishHook.position;
			m_fishHook.setFlyPoints(startTransform, endTransform);

			MonoSingleton<GameMsgManager>.instance.addMsg(
				new MsgSetCameraState(CameraController.eCamera.Casting, m_fishHook.transform, m_fishHook.totalFlyTime)
			);
			
			MonoSingleton<SoundManager>.instance.play(eResource.SeWhip);
			
			System.Action completeCallback = () =>
			{
				setCase((int)FishingStateMachine.eCase.Reeling);
			
				m_fishHook.setStateCase(FishHook.eState.Reeling);

				MonoSingleton<GameMsgManager>.instance.addMsg(
					new MsgSetCameraState(CameraController.eCamera.Follow, m_fishHook.transform)
				);
			};
			m_fishHook.setStateCase(FishHook.eState.Casting, null, null, completeCallback);
		};
	}
}
