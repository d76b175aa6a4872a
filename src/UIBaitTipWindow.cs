using UnityEngine;
using UnityEngine.UI;
using NLib;

/// <summary>
/// sizeType is the bait grade; the fish it can catch are listed.
/// </summary>
public class UIBaitTipWindowCreateData : UIGameWindowCreateData {
	public eSizeType sizeType;
}

// 미끼 팁 팝업: 한 크기의 물고기 목록
public class UIBaitTipWindow : UIGameWindow {

	[SerializeField] private Text m_textGrade;
	[SerializeField] private UIBaitTipLayoutGroup m_uiBaitTipLayoutGroup;

	void Awake() {
		Console.assert( m_textGrade != null );
		Console.assert( m_uiBaitTipLayoutGroup != null );
	}

	public override void initialize( UIWindowCreateData createData ) {
		base.initialize( createData );

		var data = createData as UIBaitTipWindowCreateData;
		m_textGrade.setText( eStringGrade.get( (int)data.sizeType ) );

		var groupCreateData = new UIBaitTipLayoutGroupCreateData();
		// A bait catches fish up to one size above its grade (a bigger fish needs the grade of its size - 1).
		groupCreateData.sizeType = data.sizeType + 1;
		m_uiBaitTipLayoutGroup.initialize( groupCreateData );
	}

	/// <summary>
	/// The rows are pooled, so they go back to the pool with the window.
	/// </summary>
	override protected void Dispose( bool disposing ) {
		if( disposing ) {
			m_uiBaitTipLayoutGroup.Dispose();
			base.Dispose( disposing );
		}
	}
}
