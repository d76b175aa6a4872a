/*
 * Counts consecutive logins up to a reward day of 7, gating each step on a stored next-login time.
 * doneLogin advances the day and copies the daily reserve's end time as the next allowed login.
 * isLoginDone reports whether that time has passed. On load, an unfinished streak whose next-login
 * time is more than 48 hours past is reset to day 0.
 */
using System;
using NLib;

public class UserContinuousLoginBait : UserBase
{
	int m_day;
	string m_nextLoginTime;
	int m_rewardDay = 7;

	public UserContinuousLoginBait()
	{

	}

	public int day
	{
		get { return m_day; }
	}

	public int rewardDay
	{
		get { return m_rewardDay; }
	}

	public bool isGetReward
	{
		// Becomes true once the day counter reaches the reward day, for example day 7 of 7.
		get { return m_rewardDay <= m_day; }
	}

	public string nextLoginTime
	{
		get { return m_nextLoginTime; }
		set { m_nextLoginTime = value; }
	}

	public override void initialize()
	{
		base.initialize();
	}

	public bool isLoginDone()
	{
		var remainSecond = SystemHelper.getRemainSecondFromNow( nextLoginTime );

		if( 0 < remainSecond )
		{
			return false;
		}

		return true;
	}

	public void doneLogin()
	{
		// The counter stops at the reward day, so further calls neither advance it nor save.
		if( m_day < m_rewardDay )
		{
			++m_day;

			m_nextLoginTime = User.instance.userDailyReserve.reserveEndTime;

			saveData();
		}
	}

	public override void setData( SerializeData data )
	{
		if( isInitialized == false ) { return; }
		if( data == null ) { return; }

		var userContinuousLoginBaitData = data as UserContinuousLoginBaitData.Data;

		m_day = userContinuousLoginBaitData.day;
		m_nextLoginTime = userContinuousLoginBaitData.nextLoginTime;

		DateTime endTime = default(DateTime);
		// Only an unfinished streak with a parsable time can be reset. A time 50 hours ago clears
		// it, while 30 hours ago keeps it.
		if( isGetReward == false && DateTime.TryParse( m_nextLoginTime, out endTime ) )
		{
			var elapsedSpan = DateTime.Now - endTime;
			if( 48d < elapsedSpan.TotalHours )
			{
				m_day = 0;
				m_nextLoginTime = string.Empty;
			}
		}
	}

	public override void saveData()
	{
		if( isInitialized == false ) { return; }

		var userContinuousLoginBaitData = new UserContinuousLoginBaitData.Data();
		userContinuousLoginBaitData.day = m_day;
		userContinuousLoginBaitData.nextLoginTime = m_nextLoginTime;

		var serializer = new UserDataSerializer();
		serializer.setData<UserContinuousLoginBaitData, UserContinuousLoginBaitData.Data>(eUserDataKey.ContinuousLoginBait, userContinuousLoginBaitData );
	}
}
