using UnityEngine;
using UnityEngine.UI;
using NLib;

/// <summary>
/// uid is the user's chest; tableId is its Chest table row.
/// </summary>
public class UIChestInfoWindowCreateData : UIGameWindowCreateData {
	public int uid;
	public int tableId;
}

// 상자 보상 팝업
public class UIChestInfoWindow : UIGameWindow {

	[SerializeField] private Image m_imgIcon;
	[SerializeField] private Text m_textName;
	[SerializeField] private Text m_textCount;

	private int m_uid;
	private RewardRow m_rewardRow;

	void Awake() {
		Console.assert( m_imgIcon != null );
		Console.assert( m_textName != null );
		Console.assert( m_textCount != null );
	}

	/// <summary>
	/// A gold chest shows the gold sprite and amount; an option item chest shows that item.
	/// </summary>
	public override void initialize( UIWindowCreateData createData ) {
		base.initialize( createData );

		var data = createData as UIChestInfoWindowCreateData;
		m_uid = data.uid;

		var chest = NonMonoSingleton<User>.instance.userChest.getChest( m_uid );
		var chestRow = NonMonoSingleton<GameTableManager>.instance.getRow<ChestRow>( (int)eTable.Chest, data.tableId );
		m_rewardRow = NonMonoSingleton<GameTableManager>.instance.getRow<RewardRow>( (int)eTable.Reward, chestRow.rewardId );

		if( m_rewardRow.rewardType == eRewardType.OptionItem ) {
			var itemRow = NonMonoSingleton<GameTableManager>.instance.getRow<OptionItemRow>( (int)eTable.OptionItem, chest.itemId );
			m_imgIcon.sprite = MonoSingleton<ResourceManager>.instance.getSprite( itemRow.spriteName );
			m_textName.setText( StringHelper.get( itemRow.nameId ) );
		}
		else {
			m_imgIcon.sprite = MonoSingleton<ResourceManager>.instance.getSprite( m_rewardRow.spriteName );
			m_textName.setText( StringHelper.get( eString.Gold ) );
		}

		m_textCount.setText( chest.rewardCount.intComma() );
	}

	/// <summary>
	/// Grants the reward, removes the chest and closes; an option item is equipped at once, as the
	/// shop does after a purchase.
	/// </summary>
	public void onAcquire() {
		var user = NonMonoSingleton<User>.instance;
		var chest = user.userChest.getChest( m_uid );
		// The toast opens after this window has closed, so it is not stacked on it.
		System.Action toast;
		if( m_rewardRow.rewardType == eRewardType.OptionItem ) {
			var itemRow = NonMonoSingleton<GameTableManager>.instance.getRow<OptionItemRow>( (int)eTable.OptionItem, chest.itemId );
			user.userOptionItem.acquire( chest.itemId, chest.rewardCount );
			user.userOptionItem.equip( itemRow.eAbilityType, chest.itemId );
			toast = () => MonoSingleton<GameUIManager>.instance.openToastWindow( StringHelper.get( eString.MsgEquip, StringHelper.get( itemRow.nameId ) ) );
		}
		else {
			long gold = chest.rewardCount;
			user.userCurrency.increaseGold( gold );
			toast = () => MonoSingleton<GameUIManager>.instance.openGoldToastWindow( StringHelper.get( eString.MsgAcquire, StringHelper.get( eString.Gold ) ), gold );
		}

		user.userChest.removeChest( m_uid );
		onClose( toast );
	}
}
