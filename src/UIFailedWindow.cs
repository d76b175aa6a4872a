/*
 * Shows the failure popup with one star lit per bait size level, then resets the bait size. A
 * rewarded ad can bring the size back. initialize remembers eBaitSize in m_eRecoverSizeType before
 * resetBaitSize runs, and onCloseByRecovery writes it back after the close fade.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;
using NLib;

// 실패했을때 팝업
public class UIFailedWindow : UIGameWindow {

	[SerializeField] private List<Image> m_imgStars = new List<Image>();

	private eSizeType m_eRecoverSizeType;
	
	public override void initialize( UIWindowCreateData createData ) {
		base.initialize( createData );

		for( int i = 0; i < m_imgStars.Count; ++i ) {
			m_imgStars[i].gameObject.SetActive( false );
		}

		// The star count is the numeric bait size, for example size 3 lights the first three
		// stars; m_imgStars needs at least that many entries.
		for( int i = 0; i < (int)User.i.userStatus.eBaitSize; ++i ) {
			m_imgStars[ i ].gameObject.SetActive( true );
		}

		// This must be captured before resetBaitSize on the next line, or the recovery would
		// restore the already reset size.
		m_eRecoverSizeType = User.i.userStatus.eBaitSize;

		User.i.userStatus.resetBaitSize();

		GameMsgManager.i.addMsg( new MsgPopDisappearEffect() );
	}

	public override void onClose() {
		base.onClose();
	}

	public void onAdsRecovery() {
		GameAdsManager.i.showAds( eAdsSystem.RecoveryBait, ( result ) => {
			// On a failed or skipped ad nothing happens and the window stays open with the size
			// still reset.
			if( result == true ) {
				FirebaseAnalytics.logEvent( "EventAds", "AdsReward", "AdsRewardBaitRecovery" );
				onClose( onCloseByRecovery );
			}
		} );
	}

	private void onCloseByRecovery() {
		User.i.userStatus.eBaitSize = m_eRecoverSizeType;

		GameMsgManager.i.addMsg( new MsgPopDisappearEffect() );

		GameUIManager.i.openToastWindow( StringHelper.get( eString.SuccessUpgradeBaitGrade, eStringGrade.get( (int)User.i.userStatus.eBaitSize ) ) );
	}
}
