using NLib;

/// <summary>
/// Opens the daily reserve window when there is something to do in it: the first reward to collect
/// (never reserved), a reserved reward whose time has come, or a collected reward whose next one is not
/// reserved yet. Nothing opens once the reserve chain has ended.
/// </summary>
public class MsgOpenReserveWindow : NLib.Msg
{
    public MsgOpenReserveWindow() : base( 0, 0f )
    {
        var dailyReserve = NonMonoSingleton<User>.instance.userDailyReserve;
        if ( 0 >= dailyReserve.curTableId )
        {
            return;
        }

        if ( string.IsNullOrEmpty( dailyReserve.reserveEndTime ) )
        {
            MonoSingleton<GameUIManager>.instance.openDailyReserveWindow( dailyReserve.isGetReward
                ? UIDailyReserveWindow.eReserveType.Reserve
                : UIDailyReserveWindow.eReserveType.AcquireFirst );
        }
        else if ( dailyReserve.isReserveDone() )
        {
            MonoSingleton<GameUIManager>.instance.openDailyReserveWindow( UIDailyReserveWindow.eReserveType.Acquire );
        }
    }
}
