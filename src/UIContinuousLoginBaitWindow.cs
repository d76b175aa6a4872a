using UnityEngine;
using UnityEngine.UI;
using NLib;

/// <summary>
/// The login streak toward its reward: from the reward day on, the bait starts one grade up.
/// </summary>
public class UIContinuousLoginBaitWindow : UIGameWindow {

	[SerializeField] private Text m_textDay;
	[SerializeField] private Text m_textReward;
	[SerializeField] private Image m_imgGauge;

	void Awake() {
		Console.assert( m_textDay != null );
		Console.assert( m_textReward != null );
		Console.assert( m_imgGauge != null );
	}

	public override void initialize( UIWindowCreateData createData ) {
		base.initialize( createData );

		var loginBait = NonMonoSingleton<User>.instance.userContinuousLoginBait;

		// Day over reward day, e.g. 3/7, as the play info gauge shows it.
		m_textDay.setText( string.Format( "{0}/{1}", loginBait.day, loginBait.rewardDay ) );
		m_imgGauge.fillAmount = loginBait.day / (float)loginBait.rewardDay;
		// The reward makes grade 1 the default bait size (see UserStatus.calculate).
		m_textReward.setText( eStringGrade.get( (int)eSizeType.Small ) );
	}

	/// <summary>
	/// However it closes, the login counts on the play info gauge; day 0 (the window's first showing,
	/// after the first reserve) always does, as the idle state counts only from day 1.
	/// </summary>
	override protected void Dispose( bool disposing ) {
		if( disposing ) {
			MonoSingleton<GameSceneManager>.instance.getCurrentUI<UIPlayScene>().uiPlayTop.uiPlayInfo.fillLoginGauge( null );
			base.Dispose( disposing );
		}
	}
}
