/*
 * Shows the daily reward popup in one of three layouts and handles claiming today's reward and
 * reserving the next one. initialize reads the requested layout from the create data and hands it
 * to initializeByType. That method looks up the user's current DailyReserve row and its Reward row
 * to set the title, visible widgets, icon and count. onAcquire grants the gold, marks the reward
 * as taken and redraws this same window in the Reserve layout. onReserve then starts the next
 * reservation and closes, after which a toast and possibly the continuous login window appear.
 */
using UnityEngine;
using UnityEngine.UI;
using NLib;

// 일일예약 팝업
public class UIDailyReserveWindow : UIGameWindow
{
	/// <summary>
	/// AcquireFirst and Acquire differ only in that Acquire also shows m_textRewardReserve; Reserve
	/// switches to the next row's reward and swaps the acquire button for the reserve button.
	/// </summary>
	public enum eReserveType
	{
		AcquireFirst,
		Acquire,
		Reserve,
	}

	[SerializeField] private Text 	m_textTitle;
	[SerializeField] private Text 	m_textDesc;
	[SerializeField] private Text 	m_textRewardCount;
	[SerializeField] private Text 	m_textRewardReserve;
	[SerializeField] private Image 	m_imgItemIcon;
	[SerializeField] private Button m_btnAqcuire;
	[SerializeField] private Button m_btnReserve;

	void Awake() {
		Console.assert( m_textTitle != null );
		Console.assert( m_textDesc != null );
		Console.assert( m_textRewardCount != null );
		Console.assert( m_textRewardReserve != null );
		Console.assert( m_imgItemIcon != null );
		Console.assert( m_btnAqcuire != null );
		Console.assert( m_btnReserve != null );
	}

	public override void initialize( UIWindowCreateData createData ) {
		base.initialize( createData );
		// The create data must be a UIDailyReserveWindowCreateData; with the as cast any other
		// type gives null, and reading reserveType then throws.
		var data = createData as UIDailyReserveWindowCreateData;
		
		initializeByType( data.reserveType );
	}
	
	private void initializeByType( eReserveType type )  {
		var table = GameTableManager.i.getTable<DailyReserveTable>( (int)eTable.DailyReserve );
		// Every layout is keyed by User.i.userDailyReserve.curTableId, so the window always
		// reflects the user's current position in the DailyReserve table.
		var reserverRow = table.getRow<DailyReserveRow>( User.i.userDailyReserve.curTableId );

		if( type == eReserveType.AcquireFirst ) {
			m_textTitle.setText( StringHelper.get( eString.DailyReserveNotifyTitle ) );
			m_textDesc.gameObject.SetActive( false );
			m_textRewardReserve.gameObject.SetActive( false );
			m_btnAqcuire.gameObject.SetActive( true );
			m_btnReserve.gameObject.SetActive( false );
			var rewardRow = GameTableManager.i.getRow<RewardRow>( (int)eTable.Reward, reserverRow.rewardId );
			m_imgItemIcon.sprite = ResourceManager.i.getSprite( rewardRow.spriteName );

			// Only gold rewards write m_textRewardCount; for other reward types the text keeps
			// whatever it already showed.
			if( rewardRow.rewardType == eRewardType.Gold ) {
				m_textRewardCount.setText( rewardRow.maxCount.intComma() );
			}
		}
		else if( type == eReserveType.Acquire ) {
			m_textTitle.setText( StringHelper.get( eString.DailyReserveNotifyTitle ) );
			m_textDesc.gameObject.SetActive( false );
			m_textRewardReserve.gameObject.SetActive( true );
			m_btnAqcuire.gameObject.SetActive( true );
			m_btnReserve.gameObject.SetActive( false );
			var rewardRow = GameTableManager.i.getRow<RewardRow>( (int)eTable.Reward, reserverRow.rewardId );
			m_imgItemIcon.sprite = ResourceManager.i.getSprite( rewardRow.spriteName );

			if( rewardRow.rewardType == eRewardType.Gold ) {
				m_textRewardCount.setText( rewardRow.maxCount.intComma() );
			}
		}
		else if( type == eReserveType.Reserve ) {
			m_textTitle.setText( StringHelper.get( eString.GiftReserveTitle ) );
			m_textDesc.gameObject.SetActive( true );
			m_textRewardReserve.gameObject.SetActive( false );
			m_btnAqcuire.gameObject.SetActive( false );
			m_btnReserve.gameObject.SetActive( true );

			// The Reserve layout follows nextId from the current row, so it previews the reward
			// that reserving leads to rather than the one just claimed.
			var nextReserveRow = table.getRow<DailyReserveRow>( reserverRow.nextId );
			var nextRewardRow = GameTableManager.i.getRow<RewardRow>( (int)eTable.Reward, nextReserveRow.rewardId );
			m_imgItemIcon.sprite = ResourceManager.i.getSprite( nextRewardRow.spriteName );

			if( nextRewardRow.rewardType == eRewardType.Gold ) {
				m_textRewardCount.setText( nextRewardRow.maxCount.intComma() );
			}
		}

	}

	public void onAcquire() {
		// Disabling the button first means a second tap cannot grant the gold again while the
		// toast and relayout run.
		m_btnAqcuire.interactable = false;
		// The end time is cleared and isGetReward set before the gold is added; onReserve later
		// sets isGetReward back to false.
		User.i.userDailyReserve.reserveEndTime = string.Empty;
		User.i.userDailyReserve.isGetReward = true;


		var reserveRow = GameTableManager.i.getRow<DailyReserveRow>( (int)eTable.DailyReserve,  User.i.userDailyReserve.curTableId );
		var rewardRow = GameTableManager.i.getRow<RewardRow>( (int)eTable.Reward, reserveRow.rewardId );


		// Gold is added only for Gold rewards, but the toast below always shows
		// rewardRow.maxCount.
		if( rewardRow.rewardType == eRewardType.Gold ) {
			User.i.userCurrency.increaseGold( rewardRow.maxCount );
		}

		GameUIManager.i.openGoldToastWindow( StringHelper.get( eString.MsgAcquire, StringHelper.get( eString.Gold ) ), rewardRow.maxCount, () => {
		}, 1f );

		// The same window instance is reused: after claiming, it is redrawn in place as the
		// reserve prompt instead of opening a new popup.
		initializeByType( eReserveType.Reserve );
	}

	public void onReserve() {
		User.i.userDailyReserve.isGetReward = false;
		// isGetReward is cleared before reserve() runs, so the claim state is reset when the next
		// reservation starts.
		User.i.userDailyReserve.reserve();
		// onCloseCallbackByReserve is passed as the last callback, so it runs only after the close
		// fade of UIGameWindow has finished.
		onClose( onCloseCallbackByReserve );
	}

	private void onCloseCallbackByReserve() {
		User.i.userInfo.canOpenMoreGameWindow = true;

		GameUIManager.i.openToastWindow( StringHelper.get( eString.ReserveComplete ), () => {
			// The continuous login window opens only when its day counter is 0, and only from the
			// toast's callback, after the toast has shown.
			if( User.i.userContinuousLoginBait.day == 0 ) {
				GameUIManager.i.openContinuousLoginBaitWindow(new UIGameWindowCreateData() );
			}
		}, 1f );
	}
}
