/*
 * A help popup whose only content is the localized aquarium tip text, written each time the window
 * is initialized.
 */
using UnityEngine;
using UnityEngine.UI;
using NLib;

// 어항 도움말 팝업
public class UIAquariumTipWindow : UIGameWindow {

	[SerializeField] private Text m_textDesc;

	void Awake() {
		Console.assert( m_textDesc != null );
	}

	public override void initialize( UIWindowCreateData createData ) {
		base.initialize( createData );

		m_textDesc.setText( StringHelper.get( eString.AquariumTip ) );
	}
}
