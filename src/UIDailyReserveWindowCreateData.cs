/// <summary>
/// Which layout the daily reserve popup opens with.
/// </summary>
public class UIDailyReserveWindowCreateData : UIGameWindowCreateData {
	public UIDailyReserveWindow.eReserveType reserveType;
}
