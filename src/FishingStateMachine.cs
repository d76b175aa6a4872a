/*
 * Registers one case object per fishing phase with the NLib state machine, keyed by the integer
 * value of eCase. Every case gets this machine and the shared FishingManager, so a case changes
 * phase through setCase and reaches the player, hook, dummies and UI through the manager.
 * initialize resets the base machine before the cases are added.
 */
using NLib;
using UnityEngine;

public class FishingStateMachine : StateMachine {
	public enum eCase {
		Intro,
		Idle,
		Move,
		ControlPower,
		Casting,
		Reeling,
		ReelingEnd,

		Fail,

		ReelReturn,
	}

	public FishingStateMachine() {

	}

	public void initialize(FishingManager fishingMgr) {
		base.initialize();
		addCases(fishingMgr);
	}

	void addCases(FishingManager fishingMgr) {
		addCase((int)eCase.Intro, new FishingStateMachineIntro(this, fishingMgr));
		addCase((int)eCase.Idle, new FishingStateMachineIdle(this, fishingMgr));
		addCase((int)eCase.Move, new FishingStateMachineMove(this, fishingMgr));
		addCase((int)eCase.ControlPower, new FishingStateMachineControlPower(this, fishingMgr));
		addCase((int)eCase.Casting, new FishingStateMachineCasting(this, fishingMgr));
		addCase((int)eCase.Reeling, new FishingStateMachineReeling(this, fishingMgr));
		addCase((int)eCase.ReelingEnd, new FishingStateMachineReelingEnd(this, fishingMgr));
		addCase((int)eCase.ReelReturn, new FishingStateMachineReelReturn(this, fishingMgr));
		addCase((int)eCase.Fail, new FishingStateMachineFail(this, fishingMgr));
	}
}
