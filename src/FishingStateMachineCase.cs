/*
 * Base for the fishing cases, keeping the FishingManager they read the player, hook and dummies
 * from.
 */
using NLib;

public class FishingStateMachineCase : StateMachineCase {
	protected FishingManager m_fishingMgr;

	public FishingStateMachineCase(StateMachine stateMachine, FishingManager fishingMgr) : base(stateMachine) {
		m_fishingMgr = fishingMgr;
	}
}
