/*
 * A popup showing how much gold the player is short, read from the create data's notEnoughGold and
 * formatted by longComma.
 */
using UnityEngine;
using UnityEngine.UI;
using NLib;

// 골드 부족 팝업
public class UINotEnoughGoldWindow : UIGameWindow {

	[SerializeField] private Text m_textGold;

	void Awake() {
		Console.assert( m_textGold != null );
	}

	public override void initialize( UIWindowCreateData createData ) {
		base.initialize( createData );

		m_textGold.setText( ( createData as UINotEnoughGoldWindowCreateData ).notEnoughGold.longComma() );
	}
}
