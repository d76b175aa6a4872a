/*
 * Walks a chain of daily-reserve table rows through their nextId values and keeps the time when
 * the current reserve ends. That time also serves as the notification time. reserve moves to the
 * next row and sets the end time to today's or tomorrow's configured minute. isReserveDone reports
 * whether that time has passed, and getNotifyTime returns it only while it is still pending. On
 * load, the chain restarts at row 1 when the stored end time is more than 48 hours past.
 */
using System;
using NLib;

public class UserDailyReserve : UserBase
{
	int m_curTableId = 1;
	string m_reserveEndTime;
	bool m_isGetReward;

	public UserDailyReserve()
	{

	}

	public int curTableId
	{
		get { return m_curTableId; }
	}

	public string reserveEndTime
	{
		get { return m_reserveEndTime; }
		// Unlike the private setters in reserveNotify, this property saves right away.
		set { m_reserveEndTime = value; saveData(); }
	}
	
	public bool isGetReward
	{
		get { return m_isGetReward; }
		set { m_isGetReward = value; saveData(); }
	}

	public override void initialize()
	{
		base.initialize();
		m_curTableId = 1;
	}

	public bool isReserveDone()
	{
		var remainSecond = SystemHelper.getRemainSecondFromNow( m_reserveEndTime );

		if( 0 < remainSecond )
		{
			return false;
		}

		return true;
	}

	public void reserve()
	{
		// A nextId of 0 or less ends the chain, and later calls do nothing.
		if( 0 < m_curTableId )
		{
			NLib.Console.debug( "[Push Notification]" );

			var row = NonMonoSingleton<GameTableManager>.instance.getRow<DailyReserveRow>((int)eTableKey.DailyReserve, m_curTableId);
			m_curTableId = row.nextId;

			reserveNotify();
		}
	}

	void reserveNotify()
	{
		//다음 알림 날해준다
		var notifyMinute = NonMonoSingleton<GameTableManager>.instance.getRow<CommonRow>((int)eTableKey.Common, (int)eCommon.ReserveNotifyMinute).intValue;
		// The minute is counted from today's midnight. A value of 540 means 9:00 today, and if it
		// is already 10:00 the remaining seconds are negative, so the end time moves to 9:00
		// tomorrow.
		var remainSecond = SystemHelper.getRemainSecondFromNow( DateTime.Today.AddMinutes( notifyMinute ).ToString() );

		if( 0f <= remainSecond )
		{
			m_reserveEndTime = DateTime.Today.AddMinutes( notifyMinute ).ToString();
		}
		else
		{
			m_reserveEndTime = DateTime.Today.AddDays( 1 ).AddMinutes( notifyMinute ).ToString();
		}

		saveData();
	}

	public DateTime? getNotifyTime()
	{
		DateTime time;
		// The empty check and isReserveDone run before parsing, so a time that has passed or is
		// blank gives null.
		if( 0 < m_curTableId
			&& string.IsNullOrEmpty( m_reserveEndTime ) == false
			&& isReserveDone() == false
			&& DateTime.TryParse( m_reserveEndTime, out time ) )
		{
			return time;
		}

		return null;
	}

	public override void setData( SerializeData data )
	{
		if( isInitialized == false ) { return; }
		if( data == null ) { return; }

		var userDailyReserveData = data as UserDailyReserveData.Data;

		// A stored row id of 0 or less loads as row 1.
		m_curTableId = ( 0 < userDailyReserveData.curTableId ) ? userDailyReserveData.curTableId : 1;
		m_reserveEndTime = userDailyReserveData.reserveEndTime;
		m_isGetReward = userDailyReserveData.isGetReward;

		DateTime endTime = default(DateTime);
		// A time 50 hours ago restarts the chain, while 30 hours ago keeps it. isGetReward is
		// restored either way.
		if( DateTime.TryParse( m_reserveEndTime, out endTime ) )
		{
			var elapsedSpan = DateTime.Now - endTime;
			if( 48d < elapsedSpan.TotalHours )
			{
				m_curTableId = 1;
				m_reserveEndTime = string.Empty;
			}
		}
	}

	public override void saveData()
	{
		if( isInitialized == false ) { return; }

		var userDailyReserveData = new UserDailyReserveData.Data();
		userDailyReserveData.curTableId = m_curTableId;
		userDailyReserveData.reserveEndTime = m_reserveEndTime;
		userDailyReserveData.isGetReward = m_isGetReward;

		var serializer = new UserDataSerializer();
		serializer.setData<UserDailyReserveData, UserDailyReserveData.Data>(eUserDataKey.DailyReserve, userDailyReserveData );
	}
}
