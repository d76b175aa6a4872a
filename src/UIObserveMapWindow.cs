using UnityEngine;
using UnityEngine.UI;
using NLib;

/// <summary>
/// Shows the name of the map just entered while the player looks around; closing it runs
/// closeCallback. Touch and Escape are blocked, so the close is its OK button.
/// </summary>
public class UIObserveMapWindow : UIGameWindow {

	[SerializeField] private Text m_textName;

	private System.Action m_closeCallback;

	void Awake() {
		Console.assert( m_textName != null );
	}

	public override void initialize( UIWindowCreateData createData ) {
		base.initialize( createData );

		m_closeCallback = ( createData as UIGameWindowCreateData ).closeCallback;

		var mapRow = NonMonoSingleton<GameTableManager>.instance.getRow<MapRow>( (int)eTable.Map, NonMonoSingleton<User>.instance.userMap.curMapId );
		m_textName.setText( StringHelper.get( mapRow.mapNameId ) );
	}

	public override void onClose() {
		onClose( m_closeCallback );
	}
}
