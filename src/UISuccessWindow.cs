using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using NLib;

/// <summary>
/// tableId is the caught fish, a key into the Fish table.
/// </summary>
public class UISuccessWindowCreateData : UIGameWindowCreateData {
	public int tableId;
}

// 낚시 성공 팝업
public class UISuccessWindow : UIGameWindow {

	/// <summary>
	/// The review is asked once, after this many catches in a session.
	/// </summary>
	const int AskReviewSuccessCount = 5;

	[SerializeField] private Image m_imgIcon;
	[SerializeField] private Text m_textName;
	[SerializeField] private Text m_textGrade;
	[SerializeField] private Text m_textPrice;
	[SerializeField] private List<Image> m_imgStars = new List<Image>();

	private System.Action m_closeCallback;

	void Awake() {
		Console.assert( m_imgIcon != null );
		Console.assert( m_textName != null );
		Console.assert( m_textGrade != null );
		Console.assert( m_textPrice != null );
	}

	public override void initialize( UIWindowCreateData createData ) {
		base.initialize( createData );

		var data = createData as UISuccessWindowCreateData;
		m_closeCallback = data.closeCallback;

		var row = NonMonoSingleton<GameTableManager>.instance.getRow<FishRow>( (int)eTable.Fish, data.tableId );

		m_imgIcon.sprite = MonoSingleton<ResourceManager>.instance.getSprite( row.spriteName );
		m_textName.setText( StringHelper.get( row.nameId ) );
		m_textGrade.setText( eStringGrade.get( (int)row.eSizeType ) );
		m_textPrice.setText( row.price.intComma() );

		// One star per size step, as the failed window shows the bait.
		for( int i = 0; i < m_imgStars.Count; ++i ) {
			m_imgStars[i].gameObject.SetActive( i < (int)row.eSizeType );
		}
	}

	/// <summary>
	/// Touch and Escape are blocked, so this is the OK button; the review is asked after the close.
	/// </summary>
	public override void onClose() {
		onClose( () => {
			if( m_closeCallback != null ) {
				m_closeCallback();
			}

			var userInfo = NonMonoSingleton<User>.instance.userInfo;
			if( userInfo.isAskReview == false && AskReviewSuccessCount <= userInfo.fishingSuccessCount ) {
				MonoSingleton<GameUIManager>.instance.openReviewWindow( new UIGameWindowCreateData() );
			}
		} );
	}
}
