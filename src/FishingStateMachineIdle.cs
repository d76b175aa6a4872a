/*
 * Idle phase between rounds. On entry it resets the end dummy, the fishing button, the move panel,
 * bait hp and the camera. It then starts a coroutine on the FishingManager that shows pending
 * windows and notices one after another. Until that coroutine finishes, update ignores all input.
 * Afterwards a press on the fishing button goes to ControlPower if the net has room, and a touch
 * on the move panel goes to Move.
 */
using System.Collections;
using System.Collections.Generic;
using NLib;
using UnityEngine;

public class FishingStateMachineIdle : FishingStateMachineCase {
	UITouchPanel m_uiMoveTouchPanel = null;
	UIPlayBottom m_uiPlayBottom = null;
	UIPlayTop m_uiPlayTop = null;
	UIPlayScene m_uiPlayScene = null;
	UIMoveGuide m_uiMoveGuide = null;

	public FishingStateMachineIdle(StateMachine stateMachine, FishingManager fishingMgr) : base(stateMachine, fishingMgr) {
		m_uiPlayScene = MonoSingleton<GameSceneManager>.instance.getCurrentUI<UIPlayScene>();
		if (m_uiPlayScene != null) {
			m_uiPlayBottom = m_uiPlayScene.uiPlayBottom;
			m_uiPlayTop = m_uiPlayScene.uiPlayTop;
			m_uiMoveTouchPanel = m_uiPlayScene.uiMoveTouchPanel;
			m_uiMoveGuide = m_uiPlayScene.uiMoveGuide;
		}
	}

	public override void begin(params object[] args) {
		base.begin(args);
		Console.trace("FishingState : Idle");

		m_fishingMgr.resetEndCastingPointDummy();

		m_uiPlayBottom.uiPlayFishingButton.reset();
		m_uiPlayBottom.uiPlayFishingButton.setMode(UIPlayFishingButton.Mode.Casting);
		m_uiMoveGuide.refresh();
		m_uiPlayBottom.refreshAquariumMarker();

		m_uiMoveTouchPanel.reset();
		User.instance.userStatus.resetBaitHp();

		MonoSingleton<GameMsgManager>.instance.addMsg(new MsgSetCameraState(CameraController.eCamera.Idle, m_fishingMgr.player.defaultCameraDummy));
		MonoSingleton<GameMsgManager>.instance.addMsg(new MsgRefreshHookEffectByValidate());
		MonoSingleton<GameMsgManager>.instance.addMsg(new MsgUIRefreshFishnetMarker());

		// Cleared before the coroutine starts so no input is handled while notices are pending;
		// every begin starts a fresh coroutine.
		m_isDoneUIWorks = false;
		m_fishingMgr.StartCoroutine(coWaitUIWorks());
	}

	/// <summary>
	/// Set only at the end of coWaitUIWorks; update returns early while it is false.
	/// </summary>
	bool m_isDoneUIWorks = false;
	/// <summary>
	/// Runs its steps in order, and most steps wait for GameUIManager's window count to reach zero,
	/// so each starts only after the windows opened by the one before are closed.
	/// </summary>
	IEnumerator coWaitUIWorks() {
		while (MonoSingleton<GameSceneManager>.instance.isLoading) {
			yield return null;
		}
		MonoSingleton<GameMsgManager>.instance.addMsg(new MsgOpenReserveWindow());

		// Yields one frame after posting the message, so the window count is checked a frame later
		// rather than in the same frame.
		yield return null;
		while (0 < MonoSingleton<GameUIManager>.instance.windowCount) {
			yield return null;
		}

		bool isFillDone = false;
		// The login gauge is filled only when the EN tutorial is complete, the login day count is
		// positive and the reward has not been taken; the loops then wait for the fill callback
		// and for any windows it opens.
		if (User.instance.userTutorial.isCompleted((int)eTutorial.EN)) {
			if (0 < User.instance.userContinuousLoginBait.day && !User.instance.userContinuousLoginBait.isGetReward) {
				if (MonoSingleton<GameSceneManager>.instance.tryGetCurrentScene(eScene.Play, out PlayScene playScene)) {
					UIPlayScene uiPlayScene = playScene.getUI<UIPlayScene>();
					uiPlayScene.uiPlayTop.uiPlayInfo.fillLoginGauge((bool success) => { isFillDone = true; });
				}
				while (!isFillDone) {
					yield return null;
				}

				while (0 < MonoSingleton<GameUIManager>.instance.windowCount) {
					yield return null;
				}
			}
		}

		if (SystemHelper.isInternetReachable()) {
			if (User.instance.userInfo.canOpenMoreGameWindow) {
				if (7 == User.instance.userInfo.fishingSuccessCount) {
					// The flag is cleared before opening, so this window is offered at most once,
					// only when online and only when the success count is exactly 7.
					User.instance.userInfo.canOpenMoreGameWindow = false;
					MonoSingleton<GameUIManager>.instance.openMoreGameWindow(new UIGameWindowCreateData());

					yield return null;
					while (0 < MonoSingleton<GameUIManager>.instance.windowCount) {
						yield return null;
					}
				}
			}
		}

		// Only one completed fish is taken per entry to Idle; a positive id shows the toast, zero
		// or less skips it.
		int summonableFishId = User.instance.userSummon.dequeueCompleteFish();
		
		if (0 < summonableFishId)
		{
			FishRow summonableFishRow = GameTableManager.instance.getRow<FishRow>( eTable.Fish, summonableFishId );
			MonoSingleton<GameUIManager>.instance.openToastWindow(StringHelper.get(eString.MsgSummonConditionDone, StringHelper.get(summonableFishRow.nameId)));
			MonoSingleton<SoundManager>.instance.play(eResource.SeDiscovery);
			MonoSingleton<GameMsgManager>.instance.addMsg( new MsgUIRefreshBookMarker() );

			yield return null;
			while ( 0 < MonoSingleton<GameUIManager>.instance.windowCount ) {
				yield return null;
			}
		}
		
		// Every active map that is not yet acquired and whose open-condition fish is in the
		// catalog is acquired here, each with its own toast and a wait for its window, so several
		// maps can unlock in one pass.
		var mapEnumerator = GameTableManager.instance.getTable<MapTable>( eTable.Map ).getEnumerator();
		while ( mapEnumerator.MoveNext() ) {
			MapRow mapRow = mapEnumerator.Current.Value as MapRow;
			if ( !mapRow.active ) {
				continue;
			}
			
			if ( User.instance.userMap.isAcquired( mapRow.id ) ) {
				continue;
			}
			
			if ( !User.instance.userCatalog.containFish( mapRow.openConditionFishId ) ) {
				continue;
			}
			
			User.instance.userMap.acquire( mapRow.id );
			MonoSingleton<GameMsgManager>.instance.addMsg( new MsgUIRefreshBookMarker() );
			MonoSingleton<GameUIManager>.instance.openImageToastWindow(StringHelper.get(eString.MsgAcquiredNewMap, StringHelper.get(mapRow.mapNameId)), mapRow.iconMiniName);
			MonoSingleton<SoundManager>.instance.play(eResource.SeDiscovery);
			while ( 0 < MonoSingleton<GameUIManager>.instance.windowCount ) {
				yield return null;
			}
		}
		
		// If the current map is acquired but not yet entered, the toast's callback opens the
		// observe window, whose callback records the entry; until the entry is recorded this
		// notice comes back on later Idle entries.
		if ( User.instance.userMap.isAcquired( User.instance.userMap.curMapId ) ) {
			if ( !User.instance.userMap.isEntry( User.instance.userMap.curMapId ) ) {
				MapRow mapRow = GameTableManager.instance.getRow<MapRow>( eTable.Map, User.instance.userMap.curMapId );
				MonoSingleton<GameUIManager>.instance.openToastWindow(StringHelper.get(eString.MsgEntryNewMap, StringHelper.get(mapRow.mapNameId)), () =>
				{
					MonoSingleton<GameUIManager>.instance.openObserveMapWindow( () =>
					{
						User.instance.userMap.entry( User.instance.userMap.curMapId );
					});
				});
			}
		}
		
		// Set without waiting for the current-map toast, so input resumes while it may still be
		// open.
		m_isDoneUIWorks = true;
	}

	public override void update() {
		// base.update is skipped as well while the coroutine runs.
		if (!m_isDoneUIWorks) {
			return;
		}

		base.update();
		#region processButton
		// The fishing button is checked first, so if it and the move panel both report a press in
		// the same frame, casting wins.
		if (m_uiPlayBottom.uiPlayFishingButton.isPointerDown) {
			// Casting needs room in the net: the carry count must be below maxCarry, otherwise a
			// toast and a sound play and the state stays Idle.
			if (User.instance.userCarry.count < User.instance.userStatus.maxCarry) {
				setCase((int)FishingStateMachine.eCase.ControlPower);
			}
			else {
				MonoSingleton<GameUIManager>.instance.openToastWindow(StringHelper.get(eString.FishnetFull));
				MonoSingleton<SoundManager>.instance.play(eResource.SeFail);
			}
		}
		else if (m_uiMoveTouchPanel.isPointerDown) {
			UserTutorial userTutorial = User.instance.userTutorial;
			
			// Movement is blocked while tutorial 2 is completed but EN is not.
			if ( userTutorial.isCompleted(2) && !userTutorial.isCompleted((int)eTutorial.EN) ) {
				return;
			}
			setCase((int)FishingStateMachine.eCase.Move);
		}
		#endregion
	}
}
