using NLib;
using UnityEngine;

/// <summary>
/// The hook is back at the boat. A fish on it is caught: it goes into the fish net, the catalog, the
/// quests and the summon conditions, the equipped items are spent, a chest it names is gained, and
/// the success window shows; the fish respawns later. With no fish, fishing is idle again.
/// </summary>
public class FishingStateMachineReelingEnd : FishingStateMachineCase {
	FishHook m_fishHook = null;

	public FishingStateMachineReelingEnd(StateMachine stateMachine, FishingManager fishingMgr) : base(stateMachine, fishingMgr) {
		m_fishHook = m_fishingMgr.player.fishHook;
	}

	public override void begin(params object[] args) {
		base.begin(args);
		Console.trace("FishingState : ReelingEnd");

		m_fishingMgr.player.crew.setAni(eCrewAni.Idle);
		m_fishHook.setWaterTrailEmmision(0f);
		m_fishHook.setExecuteHide(false, 0f);
		MonoSingleton<GameSceneManager>.instance.getCurrentUI<UIPlayScene>().uiWaterDepth.setActive(false);

		Fish fish = m_fishHook.hangedFish;
		if (fish != null) {
			catchFish(fish.tableId);
			MonoSingleton<GameMsgManager>.instance.addMsg(new MsgRespawnHangedFish());
		}

		m_fishHook.setStateCase(FishHook.eState.Idle);
		// The panels hidden for the cast come back.
		MonoSingleton<GameMsgManager>.instance.addMsg(new MsgUISetActiveByFishingPanel(true, true));
		setCase((int)FishingStateMachine.eCase.Idle);
	}

	void catchFish(int tableId) {
		User user = User.instance;
		user.userCarry.addFish(tableId);
		user.userCatalog.addFish(tableId);
		user.userQuest.addFishId(tableId);
		user.userSummon.addFish(tableId);
		user.userInfo.addCaughtFishCount();
		user.userInfo.fishingSuccessCount++;

		// Option items last one catch: every equipped one is used up.
		foreach (eAbilityType type in System.Enum.GetValues(typeof(eAbilityType))) {
			user.userOptionItem.useItem(type);
		}

		FishRow row = GameTableManager.instance.getRow<FishRow>(eTable.Fish, tableId);
		if (0 < row.chestId) {
			gainChest(row.chestId);
		}

		var createData = new UISuccessWindowCreateData();
		createData.tableId = tableId;
		MonoSingleton<GameUIManager>.instance.openSuccessWindow(createData);
	}

	/// <summary>
	/// The chest the fish names, with its reward drawn from the reward row; it flies from the hook
	/// to the chest notificator. Nothing is gained while the chests are full.
	/// </summary>
	void gainChest(int chestId) {
		ChestRow chestRow = GameTableManager.instance.getRow<ChestRow>(eTable.Chest, chestId);
		RewardRow rewardRow = GameTableManager.instance.getRow<RewardRow>(eTable.Reward, chestRow.rewardId);

		int uid;
		if (User.instance.userChest.acquireChest(chestId, out uid, rewardRow.itemId, Random.Range(rewardRow.minCount, rewardRow.maxCount + 1))) {
			var createData = new UIPlayChestNotificatorItemCreateData();
			createData.uid = uid;
			createData.tableId = chestId;
			createData.itemPrefabIndex = chestRow.notificatorPrefabIndex;

			UIPlayChestNotificator notificator = MonoSingleton<GameSceneManager>.instance.getCurrentUI<UIPlayScene>().uiPlayTop.uiPlayChestNotificator;
			notificator.addItem<UIPlayChestNotificatorItem>(createData).runGainEvent(m_fishHook.position);
		}
	}
}
