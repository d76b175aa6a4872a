/*
 * Toast that also shows a gold amount: after the base toast setup, it writes
 * UIGoldToastWindowCreateData.gold, formatted with longComma, into m_textGold.
 */
using UnityEngine;
using UnityEngine.UI;
using NLib;

public class UIGoldToastWindowCreateData : UIToastWindowCreateData {
	public long gold;
}

public class UIGoldToastWindow : UIToastWindow {

    [SerializeField] private Text m_textGold;

    void Awake() {
        Console.assert( m_textGold != null );
    }

	public override void initialize( UIWindowCreateData createData ) {
		base.initialize( createData );

		var data = createData as UIGoldToastWindowCreateData;

		m_textGold.setText( data.gold.longComma() );
	}
}
