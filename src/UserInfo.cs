/*
 * Holds the player's options (music, sound effects, vibration), one-time flags (review asked, no
 * ads, cartoon shown), current-session values and a lifetime count of caught fish. The option and
 * flag setters save immediately, and the music and sound setters also push the value to
 * SoundManager. setData restores the saved values and applies the sound settings again.
 */
using NLib;

public class UserInfo : UserBase
{
	// Option
	bool m_isActiveBgm = true;
	bool m_isActiveSE = true;
	bool m_isActiveVibration = true;

	// Setting
	bool m_isAskReview;
	bool m_isNoAds;
	bool m_isShowCartoon;			// 컷씬

	int m_curAquariumId = 1;
	float m_curPlayerPosX;			// 낚시 위치
	float m_curDayEvaluate;			// 관상어평가결과

	long m_caughtFishCount;			// 누적 물고기 잡은 수

	public UserInfo()
	{

	}

	public bool isActiveBgm
	{
		get { return m_isActiveBgm; }
		// SoundManager is updated before saving, so the change is heard even when saveData returns
		// early before initialization.
		set { m_isActiveBgm = value; MonoSingleton<SoundManager>.instance.setActiveBgm( m_isActiveBgm ); saveData(); }
	}

	public bool isActiveSE
	{
		get { return m_isActiveSE; }
		set { m_isActiveSE = value; MonoSingleton<SoundManager>.instance.setActiveSE( m_isActiveSE ); saveData(); }
	}

	public bool isActiveVibration
	{
		get { return m_isActiveVibration; }
		set { m_isActiveVibration = value; saveData(); }
	}

	public bool isAskReview
	{
		get { return m_isAskReview; }
		set { m_isAskReview = value; saveData(); }
	}

	public bool isShowCartoon
	{
		get { return m_isShowCartoon; }
		set { m_isShowCartoon = value; saveData(); }
	}

	public bool isNoAds
	{
		get { return m_isNoAds; }
		set { m_isNoAds = value; saveData(); }
	}

	public int curAquariumId
	{
		get { return m_curAquariumId; }
		// This setter does not save, and saveData does not write this value, so it lasts only for
		// the session. The same holds for curPlayerPosX and curDayEvaluate.
		set { m_curAquariumId = value; }
	}

	public float curPlayerPosX
	{
		get { return m_curPlayerPosX; }
		set { m_curPlayerPosX = value; }
	}

	public float curDayEvaluate
	{
		get { return m_curDayEvaluate; }
		set { m_curDayEvaluate = value; }
	}

	/// <summary>
	/// The auto-properties from here on are not part of the saved data.
	/// </summary>
	public int curSummonId { get; set; }

	public int fishingSuccessCount { get; set; }
	public bool fishingFailedByPower { get; set; }
	public int fishingFailedCountByPower { get; set; }
	public bool fishingFailed { get; set; }
	public bool isShowedMoveGuide { get; set; }

	public bool canOpenMoreGameWindow { get; set; }

	public long caughtFishCount { get { return m_caughtFishCount; } }

	public override void initialize()
	{
		base.initialize();

		// Resets the aquarium to 1 and turns all three options on, which setData later overwrites
		// with saved values.
		m_curAquariumId = 1;

		m_isActiveBgm = true;
		m_isActiveSE = true;
		m_isActiveVibration = true;
	}

	public void addCaughtFishCount()
	{
		// Stopping at long.MaxValue keeps the increment from wrapping to a negative count.
		if( m_caughtFishCount == long.MaxValue ) { return; }

		++m_caughtFishCount;

        // Each catch sends the new total to the leaderboard and analytics before saving.
        MonoSingleton<GameSocialManager>.instance.setLeaderboard( m_caughtFishCount );

		FirebaseAnalytics.setUserPropertyCaughtFish( m_caughtFishCount );

		saveData();
	}

	public override void setData( SerializeData data )
	{
		if( isInitialized == false ) { return; }
		if( data == null ) { return; }

		var userInfoData = data as UserInfoData.Data;

		m_isActiveBgm = userInfoData.isActiveBgm;
		m_isActiveSE = userInfoData.isActiveSE;
		m_isActiveVibration = userInfoData.isActiveVibration;

		// The sound settings are applied here because the loaded values bypass the property
		// setters.
		MonoSingleton<SoundManager>.instance.setActiveBgm( m_isActiveBgm );
		MonoSingleton<SoundManager>.instance.setActiveSE( m_isActiveSE );

		m_isAskReview = userInfoData.isAskReview;

		m_isNoAds = userInfoData.isNoAds;

		m_caughtFishCount = userInfoData.caughtFishCount;

		m_isShowCartoon = userInfoData.isShowCartoon;
	}

	public override void saveData()
	{
		if( isInitialized == false ) { return; }

		var userInfoData = new UserInfoData.Data();

		userInfoData.isActiveBgm = m_isActiveBgm;
		userInfoData.isActiveSE = m_isActiveSE;

		userInfoData.isAskReview = m_isAskReview;

		userInfoData.isNoAds = m_isNoAds;

		userInfoData.caughtFishCount = m_caughtFishCount;

		userInfoData.isShowCartoon = m_isShowCartoon;

		userInfoData.isActiveVibration = m_isActiveVibration;

		var serializer = new UserDataSerializer();
		serializer.setData<UserInfoData, UserInfoData.Data>( eUserDataKey.Info, userInfoData );
	}
}
