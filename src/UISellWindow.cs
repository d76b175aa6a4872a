/*
 * Asks the player to confirm selling one fish and shows that fish's icon, name and price from its
 * Fish row. The sale itself stays with the caller: initialize keeps the given callback, and only
 * the yes button passes it to the close.
 */
using UnityEngine;
using UnityEngine.UI;
using NLib;

/// <summary>
/// tableId is the fish to sell; yesCallback does the sale and runs after the window has closed.
/// </summary>
public class UISellWindowCreateData : UIGameWindowCreateData {
	public int tableId;
	public System.Action yesCallback;
}

// 판매 확인 팝업
public class UISellWindow : UIGameWindow {

	[SerializeField] private Image m_imgIcon;
	[SerializeField] private Text m_textName;
	[SerializeField] private Text m_textPrice;

	/// <summary>
	/// Kept from initialize because it is needed later, at the yes click.
	/// </summary>
	private System.Action m_yesCallback;

	void Awake() {
		Console.assert( m_imgIcon != null );
		Console.assert( m_textName != null );
		Console.assert( m_textPrice != null );
	}

	public override void initialize( UIWindowCreateData createData ) {
		base.initialize( createData );

		var data = createData as UISellWindowCreateData;
		m_yesCallback = data.yesCallback;

		var row = NonMonoSingleton<GameTableManager>.instance.getRow<FishRow>( (int)eTable.Fish, data.tableId );
		m_imgIcon.sprite = MonoSingleton<ResourceManager>.instance.getSprite( row.spriteName );
		m_textName.setText( StringHelper.get( row.nameId ) );
		m_textPrice.setText( row.price.intComma() );
	}

	public void onClickYes() {
		onClose( m_yesCallback );
	}
}
