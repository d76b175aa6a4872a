/*
 * Shows the three sound and vibration settings stored in the user's info and flips them.
 * initialize and every toggle handler end in refresh, which rereads all three flags and writes an
 * On or Off label for each. The labels therefore show the stored values rather than keeping their
 * own state.
 */
using UnityEngine;
using UnityEngine.UI;
using NLib;

public class UIOptionWindowCreateData : UIGameWindowCreateData {
}

// 옵션 팝업: 배경음, 효과음, 진동
public class UIOptionWindow : UIGameWindow {

	[SerializeField] private Text m_textBgm;
	[SerializeField] private Text m_textSE;
	[SerializeField] private Text m_textVibration;

	void Awake() {
		Console.assert( m_textBgm != null );
		Console.assert( m_textSE != null );
		Console.assert( m_textVibration != null );
	}

	public override void initialize( UIWindowCreateData createData ) {
		base.initialize( createData );

		refresh();
	}

	public override void refresh() {
		var userInfo = NonMonoSingleton<User>.instance.userInfo;

		m_textBgm.setText( getOnOff( userInfo.isActiveBgm ) );
		m_textSE.setText( getOnOff( userInfo.isActiveSE ) );
		m_textVibration.setText( getOnOff( userInfo.isActiveVibration ) );
	}

	private string getOnOff( bool isActive ) {
		return StringHelper.get( isActive ? eString.On : eString.Off );
	}

	/// <summary>
	/// Each toggle goes through the UserInfo setter, which applies and saves it.
	/// </summary>
	public void onBgm() {
		NonMonoSingleton<User>.instance.userInfo.isActiveBgm = !NonMonoSingleton<User>.instance.userInfo.isActiveBgm;
		// The flag is read again after the write, so the label shows what was stored: a true flag
		// turns false and its label reads Off.
		refresh();
	}

	public void onSE() {
		NonMonoSingleton<User>.instance.userInfo.isActiveSE = !NonMonoSingleton<User>.instance.userInfo.isActiveSE;
		refresh();
	}

	public void onVibration() {
		NonMonoSingleton<User>.instance.userInfo.isActiveVibration = !NonMonoSingleton<User>.instance.userInfo.isActiveVibration;
		refresh();
	}
}
